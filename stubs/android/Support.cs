// Plain stand-in for the v4 support library's fragments and pager: the page shown gets its
// fragment from the adapter (or the one the activity keeps for it), attached to the activity and
// sent OnActivityCreated.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        /// <summary>
        /// Each read makes a new manager in this stub, while Android hands back the same
        /// FragmentManager for the activity's life.
        /// </summary>
        public FragmentManager SupportFragmentManager { get { return new FragmentManager (this); } }

        /// <summary>The pager's fragments by position, kept as Android's fragment manager keeps them.</summary>
        internal readonly Dictionary<int, Fragment> Pages = new Dictionary<int, Fragment> ();

        /// <summary>As Android restores fragments: each through its empty constructor, with its Arguments.</summary>
        internal override void Restore(Android.App.Activity old)
        {
            foreach (var page in ((FragmentActivity)old).Pages) {
                var fragment = (Fragment)Activator.CreateInstance (page.Value.GetType ());
                fragment.Arguments = page.Value.Arguments;
                Pages [page.Key] = fragment;
            }
        }
    }

    public class FragmentManager
    {
        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; private set; }
    }

    public class Fragment
    {
        public FragmentActivity Activity { get; internal set; }
        public Bundle Arguments { get; set; }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }
    }

    public class ListFragment : Fragment
    {
        public ListView ListView { get; private set; }

        public BaseAdapter ListAdapter {
            get { return ListView.Adapter; }
            set { ListView.Adapter = value; }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            ListView = new ListView (Activity);
            ListView.ItemClicked = position => OnListItemClick (ListView, ListView.Rows [position], position, ListAdapter.GetItemId (position));
        }

        public virtual void OnListItemClick(ListView l, Android.Views.View v, int position, long id)
        {
        }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm)
        {
            Manager = fm;
        }

        internal FragmentManager Manager { get; private set; }

        public abstract Fragment GetItem(int position);
    }

    public abstract class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base (fm)
        {
        }
    }
}

namespace Android.Support.V4.View
{
    using Android.Support.V4.App;

    public abstract class PagerAdapter
    {
        public abstract int Count { get; }

        public virtual ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }
    }

    public class PagerTabStrip : Android.Views.View
    {
        public PagerTabStrip(Context context) : base (context)
        {
        }
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int currentItem;

        public ViewPager(Context context) : base (context)
        {
        }

        /// <summary>The fragment of the page shown.</summary>
        public Fragment Page { get; private set; }

        public PagerAdapter Adapter {
            get { return adapter; }
            set {
                adapter = value;
                CurrentItem = 0;
            }
        }

        public int CurrentItem {
            get { return currentItem; }
            set {
                currentItem = value;
                var pages = (FragmentPagerAdapter)adapter;
                var activity = pages.Manager.Activity;
                Fragment page;
                // Only the selected page's fragment is made here, and OnActivityCreated runs on
                // every selection, even for a fragment already kept. Android's ViewPager also
                // builds the neighboring pages and runs that callback once per fragment lifecycle.
                if (!activity.Pages.TryGetValue (value, out page))
                    activity.Pages [value] = page = pages.GetItem (value);
                Page = page;
                Page.Activity = activity;
                Page.OnActivityCreated (null);
            }
        }
    }
}
