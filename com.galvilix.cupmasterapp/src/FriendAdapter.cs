/*
 * Supplies rows for the friend list. The constructor takes the Friends list from the shared
 * LoadDataViewModel, and GetView fills each row with the friend's name and a picture loaded from a
 * URL. Every row is reported as disabled, so the list shows friends without reacting to taps.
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
	public class FriendAdapter:BaseAdapter<Friend>
	{
		private FragmentActivity context;
		private List<Friend> friends;	  
		public FriendAdapter (FragmentActivity context)
		{
			this.context = context;		
			LoadDataViewModel loadDataViewModel;
			// The scope is disposed at once, but the single-instance view model outlives it and
			// keeps the data loaded by MainActivity.
			using (var scope = DependencyResolver.Current.BeginLifetimeScope ())
				loadDataViewModel = scope.Resolve<LoadDataViewModel> ();
			friends = loadDataViewModel.Friends;
		}
		public override int Count {
			get {
				return friends.Count; 
			}
		}
		public override Friend this [int index] {
			get {
				return friends [index];
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override Android.Views.View GetView (int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// Reuses a recycled row when one is given, and inflates FriendItem otherwise.
			var view = convertView ?? context.LayoutInflater.Inflate (Resource.Layout.FriendItem, null);
			var nameTextView = view.FindViewById<TextView> (Resource.Id.friendName);
			nameTextView.Text = friends [position].Name;
			var imageView = view.FindViewById<ImageView> (Resource.Id.friendPicture);
			imageView.SetImageFromUrlAsync (friends [position].Picture);
			return view;
		}		

		/// <summary>
		/// Returning false for every position makes all rows non-clickable, which is why
		/// FriendFragment has no click handler.
		/// </summary>
		public override bool IsEnabled (int position)
		{
			return false;
		}
	}
}
