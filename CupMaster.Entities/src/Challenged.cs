/*
 * Links a challenged person's id to their score bet and picture.
 */
namespace CupMaster.Entities
{
    public class Challenged
    {
        public string Id { get; set; }
        public Bet BetScore { get; set; }
        /// <summary>
        /// Strips "Facebook:" from Id to build the Graph picture URL, so Id must not be null.
        /// </summary>
        public string Picture { get {return string.Format("https://graph.facebook.com/{0}/Picture",Id.Replace("Facebook:", "")); }}
    }
}
