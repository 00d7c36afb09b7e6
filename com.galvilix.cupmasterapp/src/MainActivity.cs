/*
 * Entry screen after the splash. It sets the file cache location to the app's cache directory and
 * requires a login, exiting the process if LoginHelper returns null. It then awaits LoadData on
 * the shared LoadDataViewModel and only afterwards attaches the five-tab pager, whose adapters
 * read that already-loaded data.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Content;
using Android.Support.V4.View;
using CupMaster.XamarinApps;
using Autofac;
using CupMaster.Commons.Services;
using CupMaster.Shared;

namespace com.galvilix.cupmasterapp
{
	[Activity (Label = "cup master")]
	public class MainActivity : FragmentActivity
	{		
		ViewPager viewPager;
		MainPageAdapter pageAdapter;
		LoadDataViewModel data;
		protected override async void OnCreate (Bundle bundle)
		{           			
			base.OnCreate (bundle);
			// The cache location is set first, before login and data loading start.
			FileCache.SaveLocation = CacheDir.AbsolutePath;
            SetContentView(Resource.Layout.Main);
			var login = await LoginHelper.Login (this);
			if (login == null) {
				this.Finish ();
				// Exit(0) ends the whole process after Finish.
				System.Environment.Exit (0);
			}
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				data = scope.Resolve<LoadDataViewModel> ();						
			// The pager is built only after this await, because the tab adapters copy the view
			// model's lists when they are constructed.
			await data.LoadData ();
			pageAdapter = new MainPageAdapter (this.SupportFragmentManager,this);
			viewPager = FindViewById<ViewPager> (Resource.Id.viewPager);
			viewPager.Adapter = pageAdapter;						
		}
	}
}
