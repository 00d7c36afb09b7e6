/*
 * Records a user's predicted home and away score for one fixture, with its owner and status.
 */
namespace CupMaster.Entities
{
    public class Bet : CommonClass
    {
        public string Owner { get; set; }
        public Fixture Fixture { get; set; }
        public int ScoreHome { get; set; }
        public int ScoreAway { get; set; }
        public int Status { get; set; }
    }
}
