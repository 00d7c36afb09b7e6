/*
 * Shows the friend list through FriendAdapter, which is attached once the host activity exists.
 */
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
namespace com.galvilix.cupmasterapp
{
	public class FriendFragment:ListFragment
	{
		public FriendFragment()
		{
		}		
		public override void OnActivityCreated (Bundle savedInstanceState)
		{			
			base.OnActivityCreated (savedInstanceState);						
			ListAdapter = new FriendAdapter (Activity);
		}
	}
}
