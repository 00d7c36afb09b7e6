/*
 * Models leaderboard rows, grouped into a general ranking and a friends ranking. Each row holds
 * position, points and counts of predictions that were spot on, almost right or missed.
 */
using System.Collections.Generic;

namespace CupMaster.Entities
{
    public class Scores
    {
        public List<Score> General { get; set; }
        public List<Score> Friends { get; set; }
    }

    public class Score
    {
        public int Position { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Strips "Facebook:" from Id, so "Facebook:42" gives the picture URL for 42.
        /// </summary>
        public string Picture{ get{ return string.Format("https://graph.facebook.com/{0}/Picture",Id.Replace("Facebook:",""))
; } }
        public int Points { get; set; }
        public int SpotOn { get; set; }
        public int Almost { get; set; }
        public int Missed { get; set; }
    }
}
