// Plain stand-in for Android's application and activity classes, which cannot be had here: the
// activity stack and lifecycle that the app's activities need, run on the main Looper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        /// <summary>The app's resources are read from the assembly of the class the host creates.</summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Resources.Load (GetType ().Assembly);
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        /// <summary>The started activities, the shown one last.</summary>
        public static readonly List<Activity> Stack = new List<Activity> ();

        private Activity caller;
        private int requestCode = -1;
        private Result result = Result.Canceled;

        public Intent Intent { get; private set; }
        public string Title { get; set; }
        /// <summary>What SetContentView built.</summary>
        public View ContentView { get; private set; }
        /// <summary>The options menu, filled by OnCreateOptionsMenu.</summary>
        public IMenu Menu { get; } = new Menu ();
        public LayoutInflater LayoutInflater { get { return new LayoutInflater (this); } }
        public MenuInflater MenuInflater { get { return new MenuInflater (); } }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish ();
        }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.Inflate (layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return ContentView == null ? null : ContentView.FindViewById<T> (id);
        }

        public void RunOnUiThread(Action action)
        {
            Looper.MainLooper.Post (_ => action (), null);
        }

        public void StartActivity(Type type)
        {
            StartActivity (new Intent (this, type));
        }

        public void StartActivity(Intent intent)
        {
            Launch (intent, null, -1);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Launch (intent, this, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            result = resultCode;
        }

        /// <summary>Leaves the stack; an activity started for a result hands it to its caller.</summary>
        public void Finish()
        {
            if (!Stack.Remove (this))
                return;
            if (caller != null)
                Looper.MainLooper.Post (_ => caller.OnActivityResult (requestCode, result, null), null);
        }

        /// <summary>
        /// Once the work at hand is done, as Android does: the activity is created, put on top (a
        /// NoHistory one that was there leaves), sent OnCreate, then asked for its options menu.
        /// </summary>
        public static void Launch(Intent intent, Activity caller, int requestCode)
        {
            Looper.MainLooper.Post (_ => {
                var top = Stack.LastOrDefault ();
                if (top != null && top.GetType ().GetCustomAttribute<ActivityAttribute> ().NoHistory)
                    Stack.Remove (top);
                var activity = Create (intent, caller, requestCode);
                Stack.Add (activity);
                activity.OnCreate (null);
                activity.OnCreateOptionsMenu (activity.Menu);
            }, null);
        }

        /// <summary>
        /// As a rotation does: a new instance takes this one's place, intent and caller, gets this
        /// one's fragments back and is sent OnCreate with a saved state.
        /// </summary>
        public void Recreate()
        {
            Looper.MainLooper.Post (_ => {
                var activity = Create (Intent, caller, requestCode);
                Stack [Stack.IndexOf (this)] = activity;
                activity.Restore (this);
                activity.OnCreate (new Bundle ());
                activity.OnCreateOptionsMenu (activity.Menu);
            }, null);
        }

        private static Activity Create(Intent intent, Activity caller, int requestCode)
        {
            var activity = (Activity)Activator.CreateInstance (intent.Component);
            activity.Intent = intent;
            activity.caller = caller;
            activity.requestCode = requestCode;
            activity.Title = activity.GetType ().GetCustomAttribute<ActivityAttribute> ().Label;
            return activity;
        }

        internal virtual void Restore(Activity old)
        {
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class AlertDialog
    {
        /// <summary>The dialog on the screen, if any.</summary>
        public static AlertDialog Shown { get; private set; }

        private EventHandler<DialogClickEventArgs> positive;

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveText { get; private set; }

        /// <summary>Closes the dialog through its positive button.</summary>
        public void ClickPositive()
        {
            Shown = null;
            if (positive != null)
                positive (this, new DialogClickEventArgs ());
        }

        public class Builder
        {
            private readonly AlertDialog dialog = new AlertDialog ();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.PositiveText = text;
                dialog.positive = handler;
                return this;
            }

            public AlertDialog Show()
            {
                return Shown = dialog;
            }
        }
    }
}
