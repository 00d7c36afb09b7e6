/*
 * Names a team; Json.NET leaves out a null IconUrl instead of writing it.
 */
using Newtonsoft.Json;

namespace CupMaster.Entities
{
    public class Team : CommonClass
    {
        public string Name { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore )] public string IconUrl { get; set; }
    }
}
