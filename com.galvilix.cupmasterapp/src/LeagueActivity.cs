/*
 * Shows one league's matches in three tabs. It reads the league from the "league" JSON extra
 * written by LeagueFragment and requires a login, finishing and exiting the process when
 * LoginHelper returns null. It then sets the league id on the shared MatchViewModel and awaits
 * LoadData before attaching the pager, so the match fragments are created only after loading
 * completes.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using CupMaster.Entities;
using Newtonsoft.Json;
using CupMaster.XamarinApps;
using System.Text;
using Autofac;
using CupMaster.Commons.Services;
using CupMaster.Shared;

namespace com.galvilix.cupmasterapp
{
	[Activity(Label = "League")]			
	public class LeagueActivity:FragmentActivity
	{
		ViewPager viewPager;
		LeaguePageAdapter pageAdapter;
		MatchViewModel data;
		/// <summary>
		/// Because OnCreate is async void, Android regains control at the first await, and the
		/// pager is attached later, when loading finishes.
		/// </summary>
		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Main);						
			var leagueString = Intent.Extras.GetString ("league");
			var league = JsonConvert.DeserializeObject<League> (leagueString);										
			var login = await LoginHelper.Login (this);
			if (login == null) {
				this.Finish ();
				// Exit(0) ends the whole process, not just this screen.
				System.Environment.Exit (0);
			}
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				data = scope.Resolve<MatchViewModel> ();						
			// MatchViewModel is a single instance, so this assignment replaces the league id set
			// by any earlier LeagueActivity.
			data.LeagueId = league.Id;
			await data.LoadData ();
			this.Title = string.Format ("{0} {1}", this.GetString(Resource.String.league),league.Name);
			pageAdapter = new LeaguePageAdapter (this.SupportFragmentManager, this);
			viewPager = FindViewById<ViewPager> (Resource.Id.viewPager);
			viewPager.Adapter = pageAdapter;			
		}
	}
}
