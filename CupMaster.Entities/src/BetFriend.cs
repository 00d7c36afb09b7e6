/*
 * Pairs a friend identifier with a Facebook request string, keyed by the inherited Id.
 */
namespace CupMaster.Entities
{
    public class BetFriend : CommonClass
    {
        public string Friend { get; set; }
        public string FacebookRequest { get; set; }
    }
}
