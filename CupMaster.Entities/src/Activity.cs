/*
 * Holds one feed entry linking a named person, identified by a Facebook id, to a fixture.
 */
namespace CupMaster.Entities
{
    public class Activity
    {
        public int Type { get; set; }
        public string IdFacebook { get; set; }
        public string Name { get; set; }
        public bool IsYou { get; set; }
        public Fixture Fixture { get; set; }

        public string Picture
        {
            // Removes every "Facebook:" from IdFacebook, so "Facebook:123" gives the picture URL
            // for 123; IdFacebook must not be null.
            get { return string.Format("https://graph.facebook.com/{0}/Picture",IdFacebook.Replace("Facebook:", "")); }
        }
    }
}
