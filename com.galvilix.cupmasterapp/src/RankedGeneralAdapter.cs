/*
 * Supplies rows for the score rankings. The friends flag picks the Friends or the General list
 * from the shared LoadDataViewModel's Scores. GetView shows each entry's position, name, points
 * and picture. The indexer returns the Score that ScoreFragment serializes for the profile screen.
 */
using Android.Support.V4.App;
using System.Collections.Generic;
using CupMaster.Entities;
using Android.Widget;
using CupMaster.Commons.Services;
using Autofac;
using CupMaster.XamarinApps;
using CupMaster.Shared;


namespace com.galvilix.cupmasterapp
{
	public class RankedGeneralAdapter:BaseAdapter<Score>
	{
		private FragmentActivity context;
		private List<Score> scores;

		public RankedGeneralAdapter (FragmentActivity context, bool friends)
		{
			this.context = context;
			LoadDataViewModel loadDataViewModel;
			// The disposed scope does not matter, because the single-instance view model still
			// holds the scores loaded by MainActivity.
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				loadDataViewModel = scope.Resolve<LoadDataViewModel> ();
			// When friends is true the list is Scores.Friends, which is the case for
			// ScoreFragment(true); false selects Scores.General.
			if (friends)
				scores = loadDataViewModel.Scores.Friends;
			else
				scores = loadDataViewModel.Scores.General;
		}

		public override int Count {
			get {
				return scores.Count;
			}
		}
		public override Score this [int index] {
			get {
				return scores [index];
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override Android.Views.View GetView (int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// Inflates ScoreItem only when no recycled row is available.
			var view = convertView ?? context.LayoutInflater.Inflate (Resource.Layout.ScoreItem, null);
			// Position and Points are turned into text with ToString.
			view.FindViewById<TextView> (Resource.Id.positionTextView).Text = scores [position].Position.ToString ();
			view.FindViewById<TextView> (Resource.Id.nameTextView).Text = scores [position].Name;
			view.FindViewById<TextView> (Resource.Id.pointsTextView).Text = scores [position].Points.ToString();
			view.FindViewById<ImageView> (Resource.Id.scoreImageView).SetImageFromUrlAsync(scores [position].Picture);
			return view;
		}
	}
}
