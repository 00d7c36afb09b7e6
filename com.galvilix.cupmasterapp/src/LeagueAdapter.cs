/*
 * Supplies rows for the league list. The constructor takes the Leagues list from the shared
 * LoadDataViewModel, and GetView fills each row with the league name and its icon loaded from a
 * URL. The indexer returns the League object that LeagueFragment serializes when a row is tapped.
 */
using Android.Widget;
using System.Collections.Generic;
using CupMaster.Entities;
using Android.Support.V4.App;
using CupMaster.XamarinApps;
using Autofac;
using CupMaster.Commons.Services;
using CupMaster.Shared;

namespace com.galvilix.cupmasterapp
{
	public class LeagueAdapter:BaseAdapter<League>
	{
		private FragmentActivity context;
		private List<League> leagues;	  
		public LeagueAdapter (FragmentActivity context)
		{
			this.context = context;			
			LoadDataViewModel loadDataViewModel;
			// The scope is disposed right away. The resolved view model is the single instance
			// that MainActivity already loaded.
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				loadDataViewModel = scope.Resolve<LoadDataViewModel> ();
			leagues = loadDataViewModel.Leagues;
		}

		public override int Count {
			get {
				return leagues.Count; 
			}
		}
		public override League this [int index] {
			get {
				return leagues [index];
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override Android.Views.View GetView (int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// Inflates LeagueItem only when no recycled row is passed in.
			var view = convertView ?? context.LayoutInflater.Inflate (Resource.Layout.LeagueItem, null);
			var nameTextView = view.FindViewById<TextView> (Resource.Id.leagueName);
			nameTextView.Text = leagues [position].Name;
			var imageView = view.FindViewById<ImageView> (Resource.Id.leaguePicture);
			// The row image comes from the league's Icon, not from a picture field.
			imageView.SetImageFromUrlAsync (leagues [position].Icon);
			return view;
		}	
	}
}
