/*
 * Supplies the three tabs of LeagueActivity. Position 0 is matches not started, 1 is active and 2
 * is finished; each tab is a MatchListFragment for that status, titled from the matching string
 * resource. As a FragmentPagerAdapter, it keeps the created fragments in memory.
 */
using System;
using Android.Support.V4.App;
using Android.Content;
using Java.Lang;

namespace com.galvilix.cupmasterapp
{
	public class LeaguePageAdapter : FragmentPagerAdapter
	{
		private Context context;

		public LeaguePageAdapter (Android.Support.V4.App.FragmentManager fm, Context context) : base (fm)
		{
			this.context = context;
		}

		/// <summary>
		/// Position 1 maps to the tabActive string, and any position outside 0 to 2 has no title.
		/// </summary>
		public override Java.Lang.ICharSequence GetPageTitleFormatted (int position)
		{
			switch (position) {
			case 0:
				return new Java.Lang.String (context.Resources.GetString (Resource.String.tabNotStarted));
			case 1:
				return new Java.Lang.String (context.Resources.GetString (Resource.String.tabActive));
			case 2:
				return new Java.Lang.String (context.Resources.GetString (Resource.String.tabFinished));			
			default:
				return null;
			}
		}

		/// <summary>
		/// Count must match the cases of both switches, so the null defaults are never reached by
		/// the pager.
		/// </summary>
		public override int Count {
			get {
				return 3;
			}
		}
		public override Fragment GetItem (int position)
		{			
			switch (position) {
			case 0:
				return new MatchListFragment (ETypeMatch.NotStarted);
			case 1:
				return new MatchListFragment (ETypeMatch.Active);
			case 2:
				return new MatchListFragment (ETypeMatch.Finished);			
			default:
				return null;
			}						
		}
		
	}
}
