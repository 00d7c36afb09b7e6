// Plain stand-in for Android's views and widgets: they keep the state the app gives them, and the
// inflaters build them from the app's own layout and menu XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Views
{
    /// <summary>
    /// Views keep what the app sets on them. LayoutInflater maps each layout element to the View
    /// subclass with the same simple name, sets the id named after the '/' and a TextView's text,
    /// and recurses into child elements. MenuInflater adds one item for each item element.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View
    {
        private static View focused;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool IsFocused { get { return focused == this; } }
        public virtual IEnumerable<View> Children { get { return Enumerable.Empty<View> (); } }

        /// <summary>
        /// Always succeeds, and one static field holds the focused view across all views; Android
        /// returns false when the view cannot take focus.
        /// </summary>
        public bool RequestFocus()
        {
            focused = this;
            return true;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetBackgroundColor(Color color)
        {
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)(Id == id ? this : Children.Select (c => c.FindViewById<View> (id)).FirstOrDefault (v => v != null));
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View> ();

        public ViewGroup(Context context) : base (context)
        {
        }

        public override IEnumerable<View> Children { get { return children; } }

        public void AddView(View child)
        {
            children.Add (child);
        }

        public class LayoutParams
        {
            public LayoutParams(int width, int height)
            {
            }
        }
    }

    public class LayoutInflater
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        private readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// root is ignored and the view is not added to it; Android attaches the inflated view to a
        /// non-null root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            return Build (Resources.Xml ("layout", Resources.NameOf ("Layout", resource)).Root);
        }

        /// <summary>An element names its view class, alone or after its package.</summary>
        private View Build(XElement element)
        {
            var name = element.Name.LocalName.Split ('.').Last ();
            var type = typeof(View).Assembly.GetTypes ().First (t => t.Name == name && typeof(View).IsAssignableFrom (t));
            var view = (View)Activator.CreateInstance (type, context);
            var id = (string)element.Attribute (android + "id");
            if (id != null)
                view.Id = Resources.IdOf ("Id", id.Substring (id.IndexOf ('/') + 1));
            var text = view as Widget.TextView;
            if (text != null)
                text.Text = Resources.Text ((string)element.Attribute (android + "text"));
            foreach (var child in element.Elements ())
                ((ViewGroup)view).AddView (Build (child));
            return view;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        int Size();
        IMenuItem GetItem(int index);
    }

    internal class Menu : IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem> ();

        /// <summary>
        /// groupId and order are ignored, so items keep the order they were added in; Android sorts
        /// them by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem { ItemId = itemId, Title = title };
            items.Add (item);
            return item;
        }

        public int Size()
        {
            return items.Count;
        }

        public IMenuItem GetItem(int index)
        {
            return items [index];
        }

        private class MenuItem : IMenuItem
        {
            public int ItemId { get; set; }
            public string Title { get; set; }
        }
    }

    public class MenuInflater
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in Resources.Xml ("menu", Resources.NameOf ("Menu", menuRes)).Root.Elements ("item")) {
                var id = (string)item.Attribute (android + "id");
                menu.Add (0, Resources.IdOf ("Id", id.Substring (id.IndexOf ('/') + 1)), 0, Resources.Text ((string)item.Attribute (android + "title")));
            }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base (context)
        {
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base (context)
        {
        }

        public string Text { get; set; }

        public Java.Lang.ICharSequence TextFormatted {
            get { return new Java.Lang.String (Text); }
            set { Text = value == null ? null : value.ToString (); }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base (context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base (context)
        {
        }

        public event EventHandler Click;

        /// <summary>
        /// Returns true even with no handler; Android returns false when no click listener was
        /// called.
        /// </summary>
        public bool PerformClick()
        {
            if (Click != null)
                Click (this, EventArgs.Empty);
            return true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base (context)
        {
        }

        /// <summary>What the view shows; null shows nothing.</summary>
        public Bitmap Bitmap { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            Bitmap = bm;
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public sealed class ScaleType
        {
            public static readonly ScaleType FitStart = new ScaleType ();
        }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual bool IsEnabled(int position)
        {
            return true;
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this [int position] { get; }
    }

    /// <summary>Builds a row view for each of its adapter's items when the adapter is set.</summary>
    public class AbsListView : ViewGroup
    {
        private BaseAdapter adapter;

        public AbsListView(Context context) : base (context)
        {
        }

        public List<View> Rows { get; } = new List<View> ();
        internal Action<int> ItemClicked;

        public BaseAdapter Adapter {
            get { return adapter; }
            // Builds every row at once and throws on a null adapter; Android accepts null and
            // builds rows only as they come into view.
            set {
                adapter = value;
                Rows.Clear ();
                for (int i = 0; i < value.Count; i++)
                    Rows.Add (value.GetView (i, null, this));
            }
        }

        /// <summary>A touch on a row: a disabled one does nothing.</summary>
        public bool PerformItemClick(int position)
        {
            if (!adapter.IsEnabled (position))
                return false;
            if (ItemClicked != null)
                ItemClicked (position);
            return true;
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base (width, height)
            {
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base (context)
        {
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base (context)
        {
        }
    }
}
