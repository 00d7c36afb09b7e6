/*
 * Supplies the five tabs of MainActivity: leagues, general scores, friend scores, activity and
 * friends. Titles and fragments are chosen by the same positions 0 to 4. As a
 * FragmentStatePagerAdapter, it may destroy off-screen fragments and re-create them later from
 * saved state.
 */
using System;
using Android.Support.V4.App;
using Android.Content;
using Java.Lang;

namespace com.galvilix.cupmasterapp
{
	public class MainPageAdapter : FragmentStatePagerAdapter
	{
		private Context context;

		public MainPageAdapter (Android.Support.V4.App.FragmentManager fm, Context context) : base (fm)
		{
			this.context = context;
		}

		/// <summary>
		/// Position 2 maps to tabScoreFriend, and any position outside 0 to 4 has no title.
		/// </summary>
		public override Java.Lang.ICharSequence GetPageTitleFormatted (int position)
		{
			switch (position) {
			case 0:
				return new Java.Lang.String (context.Resources.GetString(Resource.String.tabLeague));
			case 1:
				return new Java.Lang.String (context.Resources.GetString(Resource.String.tabScoreGeneral));
			case 2:
				return new Java.Lang.String (context.Resources.GetString(Resource.String.tabScoreFriend));
			case 3:
				return new Java.Lang.String (context.Resources.GetString(Resource.String.tabActivity));
			case 4:
				return new Java.Lang.String (context.Resources.GetString(Resource.String.tabFriends));
			default:
				return null;
			}

		}
		public override int Count {
			get {
				return 5;
			}
		}
		/// <summary>
		/// ScoreFragment(true) shows friend scores and ScoreFragment(false) shows general scores. A
		/// position outside 0 to 4 falls back to a LeagueFragment.
		/// </summary>
		public override Fragment GetItem (int position)
		{			
			switch (position) {
			case 0:
				return new LeagueFragment ();
			case 1:
				return new ScoreFragment (false);
			case 2:
				return new ScoreFragment (true);
			case 3:
				return new ActivityFragment ();
			case 4:
				return new FriendFragment ();
			default:
				return new LeagueFragment ();
			}						
		}

	}
}
