/*
 * Lists the fixtures of one category, not started, active or finished, taken from a MatchViewModel
 * resolved from the dependency container. Each row is inflated from the match layout and shows
 * both teams' names and icons, a date label, and the scores once the match is finished. The
 * adapter keeps a reference to the view model's list and reads it on every call.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using CupMaster.Entities;
using Android.Graphics;
using CupMaster.XamarinApps;
using CupMaster.Commons.Services;
using CupMaster.Entities.Contracts;
using CupMaster.Shared;
using Autofac;

namespace com.galvilix.cupmasterapp
{
	public class MatchesAdapter : BaseAdapter<Fixture>
    {
		FragmentActivity context;
        List<Fixture> fixtures;

        public MatchesAdapter(FragmentActivity context, ETypeMatch typeMatch)
        {
			this.context = context;
			MatchViewModel vm;
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ()) {
				vm = scope.Resolve<MatchViewModel>();
			}
			// Only these three values assign a list to fixtures.
			switch (typeMatch) 
			{
			case ETypeMatch.NotStarted:
				fixtures = vm.NotStarted;
				break;
			case ETypeMatch.Active: 
				fixtures = vm.Active;
				break;
			case ETypeMatch.Finished:
				fixtures = vm.Finished;
				break;
			}
        }
        
        public override long GetItemId (int position)
        {
            return position;
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
			// Recycled rows are rebound in place; a new row is inflated only when none is offered.
			var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.match, null);
			var fixture = fixtures[position];
			view.FindViewById<TextView> (Resource.Id.matchTeamHomeName).Text = fixture.TeamHome.Name;
			view.FindViewById<TextView> (Resource.Id.matchTeamAwayName).Text = fixture.TeamAway.Name;
			view.FindViewById<ImageView>(Resource.Id.matchTeamHomeIcon).SetImageFromUrlAsync(fixture.TeamHome.IconUrl);
			view.FindViewById<ImageView>(Resource.Id.matchTeamAwayIcon).SetImageFromUrlAsync(fixture.TeamAway.IconUrl);
			view.FindViewById<TextView> (Resource.Id.matchDate).Text = this.FormatDateMath(fixture);
			if (fixture.IsFinished) {
				view.FindViewById<TextView> (Resource.Id.matchTeamAwayScore).Text = fixture.ScoreAway.ToString();
				view.FindViewById<TextView> (Resource.Id.matchTeamHomeScore).Text = fixture.ScoreHome.ToString();
			}
			return view;
        }

		/// <summary>
		/// A "Postponed" status wins over the date. Otherwise calendar days are compared as
		/// yyyyMMdd strings against local now, e.g. a match today at 20:30 gives the Today text and
		/// "20:30" on two lines, tomorrow or yesterday give only a word, and other days give
		/// "14/06\n18:00".
		/// </summary>
		private string FormatDateMath(Fixture fixture) {
			if (fixture.Status == "Postponed")
				return context.GetString(Resource.String.Postponed);
			var time = fixture.Match.Value;
			var timenow = DateTime.Now;
			if (time.ToString ("yyyyMMdd") == timenow.ToString ("yyyyMMdd"))
				return string.Format ("{0}\n{1}", context.GetString(Resource.String.Today), time.ToString ("HH:mm"));
			if (time.ToString ("yyyyMMdd") == timenow.AddDays (1).ToString ("yyyyMMdd"))
				return context.GetString(Resource.String.Tomorrow);
			if (time.ToString ("yyyyMMdd") == timenow.AddDays (-1).ToString ("yyyyMMdd"))
				return context.GetString(Resource.String.Yesterday);
			return time.ToString ("dd/MM\nHH:mm");
		}
		
		public override int Count {
			get {
				return this.fixtures.Count;
			}
		}

		public override Fixture this[int index]
		{
			get { 
				return this.fixtures [index];
			}
		}
	}
}
