/*
 * Holds a user's name and Facebook friends list; each friend gives its picture URL and whether the
 * app is installed.
 */
using System.Collections.Generic;

namespace CupMaster.Entities
{
    public class User
    {
        public string Name { get; set; }
        public List<Friend> Friends { get; set; }
    }

    public class Friend
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Installed { get; set; }
        public string Picture {  get
        {
            // Unlike the other Picture properties, this uses Id as it is, without removing a
            // "Facebook:" prefix.
            return string.Format("https://graph.facebook.com/{0}/Picture", Id);
        } }
        public bool IsInstalled
        {
            // Compares ignoring case, so "True" and "TRUE" both count; null or any other text
            // gives false.
            get { return string.Compare(Installed,"true",System.StringComparison.CurrentCultureIgnoreCase) == 0; }
        }
    }
}
