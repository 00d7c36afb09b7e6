/*
 * Lists leagues and, on a tap, opens LeagueActivity with the chosen league serialized as JSON in
 * the "league" extra.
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
	public class LeagueFragment:ListFragment
	{
		public LeagueFragment()
		{
		}
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			ListAdapter = new LeagueAdapter (Activity);
		}
		public override void OnListItemClick (ListView l, View v, int position, long id)
		{			
			var item = ((LeagueAdapter)ListAdapter) [position];
			var intent = new Intent (Activity,typeof(LeagueActivity));
			// LeagueActivity deserializes this same "league" key back into a League.
			intent.PutExtra ("league", JsonConvert.SerializeObject (item));			
			Activity.StartActivity (intent);			
		}
	}
}
