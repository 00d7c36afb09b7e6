/*
 * Supplies the rows of the activity list. The constructor resolves LoadDataViewModel from the
 * shared container and keeps a reference to its Activities list. GetView builds each row's text as
 * an optional bold label followed by "home vs away", renders it as HTML, and loads the row's
 * picture from a URL. The indexer gives ActivityFragment the tapped activity so it can open that
 * activity's fixture.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Text;
using System.Text;
using CupMaster.XamarinApps;
using Autofac;
using CupMaster.Commons.Services;
using CupMaster.Shared;

namespace com.galvilix.cupmasterapp
{
	public class ActivityAdapter:BaseAdapter<CupMaster.Entities.Activity>
	{
		private FragmentActivity context;
		private List<CupMaster.Entities.Activity> activities;	  
		public ActivityAdapter (FragmentActivity context)
		{
			this.context = context;		
			LoadDataViewModel loadDataViewModel;
			// The scope is disposed right after resolving. LoadDataViewModel is registered as a
			// single instance in CupMasterApplication, so this is the same object that
			// MainActivity loaded data into.
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				loadDataViewModel = scope.Resolve<LoadDataViewModel> ();
			activities = loadDataViewModel.Activities;
		}
		public override int Count {
			get {
				return activities.Count; 
			}
		}
		public override CupMaster.Entities.Activity this [int index] {
			get {
				return activities [index];
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override Android.Views.View GetView (int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// A recycled row is reused as it is, and a fresh ActivityItem row is inflated only
			// when convertView is null.
			var view = convertView ?? context.LayoutInflater.Inflate (Resource.Layout.ActivityItem, null);

			var descriptionText = new StringBuilder ();
			var activity = activities [position];			
			// Type 1 gets the "betted" label and type 2 gets "challenged". Any other type gets no
			// label, so type 3 would yield just "Home vs Away".
			if (activity.Type == 1)
				descriptionText.AppendFormat ("<b>{0}</b> ", context.GetString (Resource.String.betted));
			else if (activity.Type == 2)
				descriptionText.AppendFormat ("<b>{0}</b> ", context.GetString (Resource.String.challenged));
			
			descriptionText.AppendFormat ("{0} vs {1}", activity.Fixture.TeamHome.Name, activity.Fixture.TeamAway.Name);								
			// Html.FromHtml turns the <b> tags into bold spans.
			view.FindViewById<TextView> (Resource.Id.activityDescription).TextFormatted = Html.FromHtml (descriptionText.ToString ());
			view.FindViewById<ImageView> (Resource.Id.activityPicture).SetImageFromUrlAsync (activities [position].Picture);						
			return view;
		}
	}
}
