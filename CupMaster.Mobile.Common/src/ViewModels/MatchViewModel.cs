/*
 * Fetches every fixture of the league named by LeagueId in one request and sorts them into the
 * three lists that the league's tabs show, using each fixture's own IsNotStarted, IsActive and
 * IsFinished flags. LeagueId must be set before LoadData is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CupMaster.Commons.ViewModels;
using CupMaster.Entities;
using CupMaster.Mobile.Common;

namespace CupMaster.Shared
{
    /// <summary>
    /// One league's fixtures, split by the Fixture filters into the three tabs of a league.
    /// </summary>
    public class MatchViewModel : CommonViewModel
    {
        private string leagueId;
        private List<Fixture> notStarted;
        private List<Fixture> active;
        private List<Fixture> finished;

        public string LeagueId { get { return leagueId; } set { Set (ref leagueId, value); } }
        public List<Fixture> NotStarted { get { return notStarted; } set { Set (ref notStarted, value); } }
        public List<Fixture> Active { get { return active; } set { Set (ref active, value); } }
        public List<Fixture> Finished { get { return finished; } set { Set (ref finished, value); } }

        public override async Task LoadData()
        {
            var parameters = new Dictionary<string, string> { { "league", LeagueId } };
            var fixtures = await CupMasterService.Instance.service.InvokeApiAsync<List<Fixture>> ("fixtures", HttpMethod.Get, parameters);
            // Each list is filtered on its own from the same reply. A fixture with more than one
            // flag set lands in more than one list, one with no flag set lands in none, and order
            // within a list follows the reply.
            NotStarted = fixtures.Where (x => x.IsNotStarted).ToList ();
            Active = fixtures.Where (x => x.IsActive).ToList ();
            Finished = fixtures.Where (x => x.IsFinished).ToList ();
        }
    }
}
