/*
 * Lists the matches of one status: not started, active or finished. The constructor stores the
 * status as an int in Arguments, and OnActivityCreated reads it back and builds a MatchesAdapter
 * for it. Tapping a row opens BetUserActivity with that row's fixture serialized as JSON in the
 * "fixture" extra.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using CupMaster.Entities;
using Newtonsoft.Json;
using CupMaster.XamarinApps;
using Autofac;
using CupMaster.Commons.Services;
using Android.Content;

namespace com.galvilix.cupmasterapp
{
	public class MatchListFragment : ListFragment
	{
		private ETypeMatch typeMatch;

		// The framework re-creates the fragment through the empty constructor, so the status
		// travels in Arguments.
		public MatchListFragment ()
		{
		}

		public MatchListFragment (ETypeMatch typeMatch)
		{
			Arguments = new Bundle ();
			// The enum is stored as its int value, so the status survives re-creation of the
			// fragment.
			Arguments.PutInt ("typeMatch", (int)typeMatch);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);			
			// The int is cast back to ETypeMatch. If the key were absent, GetInt would return 0.
			typeMatch = (ETypeMatch)Arguments.GetInt ("typeMatch");
			ListAdapter = new MatchesAdapter (Activity, typeMatch);						
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			// The whole item returned by MatchesAdapter is what gets serialized as the fixture.
			var fixture = ((MatchesAdapter)ListAdapter) [position];
			var intent = new Intent (Activity,typeof(BetUserActivity));
			intent.PutExtra ("fixture", JsonConvert.SerializeObject (fixture));			
			Activity.StartActivity (intent);
		}
	}
}
