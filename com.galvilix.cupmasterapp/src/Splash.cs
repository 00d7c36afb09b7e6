/*
 * A launcher screen that shows the splash theme, then starts MainActivity.
 */
using Android.App;
using Android.OS;

using System.Threading;

namespace com.galvilix.cupmasterapp
{
	[Activity (Theme = "@style/Theme.Splash", Label="Cup Master", NoHistory=true, MainLauncher=true, Icon="@drawable/cupmaster_launcher")]
	public class Splash : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Sleep blocks this thread for 3000 ms before MainActivity starts. With NoHistory set,
			// the splash is not kept on the back stack.
			Thread.Sleep(3000);
			this.StartActivity(typeof(MainActivity));
		}
	}
}
