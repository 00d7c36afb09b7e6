/*
 * Names a league and holds its icon, keyed by the inherited Id.
 */
namespace CupMaster.Entities
{
    public class League : CommonClass
    { 
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
