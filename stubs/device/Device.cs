// The host's part, standing in for an Android device: it starts the app as Android does (the
// [Application] class, then the MainLauncher activity), prints the screen as text after each step and
// takes touches as typed lines. Without MOBILE_SERVICE_URL it starts the backend stand-in first.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace CupMaster.Device
{
    /// <summary>
    /// Do turns a typed line into an action, posts it to the main looper and runs that looper until
    /// idle, so app code runs as main-thread work; it then returns Screen. Screen walks the top
    /// activity's visible views. A list prints one numbered line per row, joining the row's visible
    /// views with " | ". A pager prints its tabs, with the current one in brackets, and then the
    /// list of its current page. Each view is named by its id's resource name, or else by its type.
    /// Install starts a backend only when MOBILE_SERVICE_URL is unset and then sets it, so later
    /// Devices in the process reuse that backend; Install also clears the activity stack.
    /// </summary>
    public class Device
    {
        private static readonly Assembly app = typeof(com.galvilix.cupmasterapp.Resource).Assembly;

        /// <summary>Starts the app and waits until it is idle.</summary>
        public Device(string dataFile = null)
        {
            var application = Install (dataFile);
            var main = app.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
            Activity.Launch (new Intent (application, main), null, -1);
            Looper.MainLooper.RunUntilIdle ();
        }

        /// <summary>The backend (unless MOBILE_SERVICE_URL names one) and the app's Application, created.</summary>
        public static Application Install(string dataFile = null)
        {
            if (Environment.GetEnvironmentVariable ("MOBILE_SERVICE_URL") == null)
                Environment.SetEnvironmentVariable ("MOBILE_SERVICE_URL", new Backend.Backend (dataFile).Url);
            Activity.Stack.Clear ();
            var type = app.GetTypes ().First (t => t.IsDefined (typeof(ApplicationAttribute)));
            var application = (Application)Activator.CreateInstance (type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate ();
            return application;
        }

        public static void Main(string[] args)
        {
            var device = new Device (args.FirstOrDefault ());
            Console.WriteLine (device.Screen ());
            string line;
            while ((line = Console.ReadLine ()) != null && line != "quit")
                try {
                    Console.WriteLine (device.Do (line));
                } catch (Exception e) {
                    Console.WriteLine ("? " + line + ": " + e.Message);
                }
        }

        public Activity Top { get { return Activity.Stack.LastOrDefault (); } }

        /// <summary>One typed line: tab N, tap N, type ID TEXT, click ID, menu ID, ok, open URL, back, rotate, screen.</summary>
        public string Do(string line)
        {
            var words = line.Split (' ', 3);
            var arg = words.Length > 1 ? words [1] : null;
            Action command;
            switch (words [0]) {
            case "tab":
                command = () => Find<ViewPager> (Top.ContentView).CurrentItem = int.Parse (arg);
                break;
            case "tap":
                var pager = Find<ViewPager> (Top.ContentView);
                var list = pager != null ? ((ListFragment)pager.Page).ListView : Find<AbsListView> (Top.ContentView);
                command = () => list.PerformItemClick (int.Parse (arg));
                break;
            case "type":
                command = () => Top.FindViewById<EditText> (Resources.IdOf ("Id", arg)).Text = words.Length > 2 ? words [2] : "";
                break;
            case "click":
                command = () => Top.FindViewById<Button> (Resources.IdOf ("Id", arg)).PerformClick ();
                break;
            case "menu":
                var menu = Top.Menu;
                var item = Enumerable.Range (0, menu.Size ()).Select (menu.GetItem).First (i => i.ItemId == Resources.IdOf ("Id", arg));
                command = () => Top.OnOptionsItemSelected (item);
                break;
            case "ok":
                command = AlertDialog.Shown.ClickPositive;
                break;
            case "open":
                command = () => Find<WebView> (Top.ContentView).Open (arg);
                break;
            case "back":
                command = Top.OnBackPressed;
                break;
            case "rotate":
                command = Top.Recreate;
                break;
            case "screen":
                command = () => { };
                break;
            default:
                return "? " + line;
            }
            // Run as the main thread's work, as a touch is.
            Looper.MainLooper.Post (_ => command (), null);
            Looper.MainLooper.RunUntilIdle ();
            return Screen ();
        }

        private static T Find<T>(View view) where T : View
        {
            return view as T ?? view.Children.Select (Find<T>).FirstOrDefault (v => v != null);
        }

        /// <summary>The top activity as text: its views by id, a pager's tabs and rows, menu and dialog.</summary>
        public string Screen()
        {
            var top = Top;
            if (top == null)
                return "(no activity)";
            var screen = new StringBuilder ();
            screen.AppendLine ("== " + top.GetType ().Name + ": " + top.Title);
            Print (top.ContentView, screen);
            for (int i = 0; i < top.Menu.Size (); i++)
                screen.AppendLine ("menu " + Resources.NameOf ("Id", top.Menu.GetItem (i).ItemId) + ": " + top.Menu.GetItem (i).Title);
            if (AlertDialog.Shown != null)
                screen.AppendLine ("dialog " + AlertDialog.Shown.Title + ": " + AlertDialog.Shown.Message + " [" + AlertDialog.Shown.PositiveText + "]");
            return screen.ToString ();
        }

        private static void Print(View view, StringBuilder screen)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            var pager = view as ViewPager;
            var list = view as AbsListView ?? (pager == null ? null : ((ListFragment)pager.Page).ListView);
            if (pager != null)
                screen.AppendLine ("tabs: " + string.Join (" | ", Enumerable.Range (0, pager.Adapter.Count)
                    .Select (i => i == pager.CurrentItem ? "[" + pager.Adapter.GetPageTitleFormatted (i) + "]" : pager.Adapter.GetPageTitleFormatted (i).ToString ())));
            if (list != null) {
                for (int i = 0; i < list.Rows.Count; i++)
                    screen.AppendLine ("  " + i + ": " + string.Join (" | ", Flatten (list.Rows [i]).Select (Describe).Where (d => d != null)));
                return;
            }
            var line = Describe (view);
            if (line != null)
                screen.AppendLine (line);
            foreach (var child in view.Children)
                Print (child, screen);
        }

        private static System.Collections.Generic.IEnumerable<View> Flatten(View view)
        {
            return view.Visibility != ViewStates.Visible ? Enumerable.Empty<View> () : new[] { view }.Concat (view.Children.SelectMany (Flatten));
        }

        private static string Describe(View view)
        {
            var name = Resources.NameOf ("Id", view.Id) ?? view.GetType ().Name;
            var image = view as ImageView;
            if (image != null)
                return name + ": " + (image.Bitmap == null ? "blank" : Path.GetFileName (image.Bitmap.Path) + " " + image.Bitmap.Width + "x" + image.Bitmap.Height);
            var text = view as TextView;
            if (text != null)
                return name + (text.IsFocused ? " (focus)" : "") + ": " + (text.Text ?? "").Replace ("\n", " ");
            var web = view as WebView;
            return web == null ? null : name + ": " + web.Url;
        }
    }
}
