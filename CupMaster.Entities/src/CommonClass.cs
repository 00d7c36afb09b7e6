/*
 * Supplies the string Id shared by Bet, BetFriend, Fixture, League and Team.
 */
namespace CupMaster.Entities
{
    public abstract class CommonClass
    {
        public string Id { get; set; }
    }
}
