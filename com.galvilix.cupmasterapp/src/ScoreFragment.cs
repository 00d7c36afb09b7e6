/*
 * Shows a score ranking: friends only when the flag is true, everyone otherwise. The flag is
 * stored in Arguments and read back when the host activity exists, then handed to
 * RankedGeneralAdapter. Tapping a row opens ScoreProfilerActivity with that Score serialized as
 * JSON in the "score" extra.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using CupMaster.Entities;
using Newtonsoft.Json;
using Android.Content;

namespace com.galvilix.cupmasterapp
{
	public class ScoreFragment:ListFragment
	{
		private bool scoreFriend;		
		// The framework re-creates the fragment through the empty constructor, so the flag
		// travels in Arguments.
		public ScoreFragment ()
		{
		}

		public ScoreFragment (bool scoreFriend)
		{
			Arguments = new Bundle ();
			// The flag is stored in Arguments, so a fragment re-created by the pager keeps showing
			// the same ranking.
			Arguments.PutBoolean ("scoreFriend", scoreFriend);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			// GetBoolean returns false when the key is missing, which would select the general
			// ranking.
			scoreFriend = Arguments.GetBoolean ("scoreFriend");
			ListAdapter = new RankedGeneralAdapter (Activity, scoreFriend);
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			var item = ((RankedGeneralAdapter)ListAdapter)[position];
			var intent = new Intent (Activity, typeof(ScoreProfilerActivity));
			// ScoreProfilerActivity reads this same "score" key.
			intent.PutExtra ("score", JsonConvert.SerializeObject (item));
			Activity.StartActivity (intent);
		}
	}
}
