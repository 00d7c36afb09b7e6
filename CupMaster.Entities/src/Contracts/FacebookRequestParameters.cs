using System.Collections.Generic;

namespace CupMaster.Entities.Contracts
{
    /// <summary>
    /// What the Facebook request dialog sends: Data carries the bet id, Exclude the ids of
    /// friends already challenged.
    /// </summary>
    public class FacebookRequestParameters
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
        public string Type { get; set; }
        public List<string> Exclude { get; set; } = new List<string>();
    }
}
