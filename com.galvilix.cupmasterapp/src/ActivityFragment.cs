/*
 * Lists the user's activities with ActivityAdapter. Tapping a row opens BetUserActivity, passing
 * that activity's fixture serialized as JSON in the "fixture" extra.
 */
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using CupMaster.Entities;
using Android.Content;
using Newtonsoft.Json;

namespace com.galvilix.cupmasterapp
{
	public class ActivityFragment:ListFragment
	{
		public ActivityFragment ()
		{			
		}
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			// The adapter is created here because it needs the host FragmentActivity to inflate
			// rows.
			ListAdapter = new ActivityAdapter (Activity);
		}
		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			// The cast relies on ListAdapter being the ActivityAdapter set in OnActivityCreated.
			var fixture = ((ActivityAdapter)ListAdapter) [position].Fixture;
			var intent = new Intent (Activity,typeof(BetUserActivity));
			intent.PutExtra ("fixture", JsonConvert.SerializeObject (fixture));			
			Activity.StartActivity (intent);
		}
	}
}
