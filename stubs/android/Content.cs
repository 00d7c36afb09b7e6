// Plain stand-in for Android's context, intents, bundles, resources and main looper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public Resources Resources { get { return Resources.App; } }

        /// <summary>
        /// Android's cache folder lies in the app's private storage. This stub instead creates and
        /// returns a folder under the system temp path, named after the process id, on every read.
        /// </summary>
        public Java.IO.File CacheDir {
            get {
                var path = Path.Combine (Path.GetTempPath (), "cupmaster-" + Environment.ProcessId, "cache");
                Directory.CreateDirectory (path);
                return new Java.IO.File (path);
            }
        }

        /// <summary>
        /// An id with no String constant gives ArgumentNullException in this stub, where Android
        /// throws Resources.NotFoundException.
        /// </summary>
        public string GetString(int resId)
        {
            return Resources.GetString (resId);
        }
    }

    public class Intent
    {
        /// <summary>
        /// The context is ignored here and the class is kept as a Type, where Android builds a
        /// ComponentName from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Type Component { get; private set; }
        public OS.Bundle Extras { get; } = new OS.Bundle ();

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString (name, value);
            return this;
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: its Resource class gives each constant's name, and its embedded files
    /// (layout/NAME.xml, menu/NAME.xml, values/Strings.xml) what stands under that name.
    /// </summary>
    public class Resources
    {
        internal static Resources App;

        private readonly Assembly assembly;
        private readonly Dictionary<string, Type> kinds;
        private readonly Dictionary<string, string> strings;

        private Resources(Assembly assembly)
        {
            App = this;
            this.assembly = assembly;
            kinds = assembly.GetTypes ().First (t => t.Name == "Resource" && !t.IsNested).GetNestedTypes ().ToDictionary (t => t.Name);
            strings = Xml ("values", "Strings").Root.Elements ("string").ToDictionary (e => (string)e.Attribute ("name"), e => e.Value);
        }

        internal static void Load(Assembly assembly)
        {
            new Resources (assembly);
        }

        public static string NameOf(string kind, int id)
        {
            var field = App.kinds [kind].GetFields ().FirstOrDefault (f => (int)f.GetRawConstantValue () == id);
            return field == null ? null : field.Name;
        }

        public static int IdOf(string kind, string name)
        {
            return (int)App.kinds [kind].GetField (name).GetRawConstantValue ();
        }

        internal static XDocument Xml(string folder, string name)
        {
            using (var stream = App.assembly.GetManifestResourceStream (folder + "/" + name + ".xml"))
                return XDocument.Load (stream);
        }

        /// <summary>"@string/name" gives that string, anything else stands as it is.</summary>
        internal static string Text(string value)
        {
            return value != null && value.StartsWith ("@string/") ? App.strings [value.Substring (8)] : value;
        }

        public string GetString(int id)
        {
            return strings [NameOf ("String", id)];
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object> ();

        /// <summary>
        /// A value stored under another type throws InvalidCastException in this stub, where
        /// Android's Bundle logs the mismatch and returns the default.
        /// </summary>
        private T Get<T>(string key)
        {
            object value;
            return values.TryGetValue (key, out value) ? (T)value : default(T);
        }

        public string GetString(string key)
        {
            return Get<string> (key);
        }

        public void PutString(string key, string value)
        {
            values [key] = value;
        }

        public int GetInt(string key)
        {
            return Get<int> (key);
        }

        public void PutInt(string key, int value)
        {
            values [key] = value;
        }

        public bool GetBoolean(string key)
        {
            return Get<bool> (key);
        }

        public void PutBoolean(string key, bool value)
        {
            values [key] = value;
        }
    }

    /// <summary>
    /// The main thread's queue, run by the host on its own thread: async code awaiting there comes
    /// back through this SynchronizationContext, which also counts unfinished async void handlers.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        public static readonly Looper MainLooper = new Looper ();

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
        private readonly Workers workers = new Workers ();
        private int pending;

        /// <summary>
        /// Posting only queues the callback. Unlike Android's main looper, nothing runs it until a
        /// thread calls RunUntilIdle.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add (() => d (state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment (ref pending);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement (ref pending);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Runs on the thread pool the tasks that main-thread work starts (it runs as a task of this
        /// scheduler), counting them as unfinished work.
        /// </summary>
        private sealed class Workers : TaskScheduler
        {
            protected override void QueueTask(Task task)
            {
                MainLooper.OperationStarted ();
                ThreadPool.UnsafeQueueUserWorkItem (_ => {
                    TryExecuteTask (task);
                    MainLooper.OperationCompleted ();
                }, null);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return TryExecuteTask (task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                return Enumerable.Empty<Task> ();
            }
        }

        /// <summary>
        /// Makes this thread the main one while it runs its work until none is queued and no async
        /// handler or started task is unfinished, then waits graceMs for work that other background
        /// work posts back; timeoutMs bounds the wait for unfinished work.
        /// </summary>
        public void RunUntilIdle(int graceMs = 300, int timeoutMs = 20000)
        {
            var previous = Current;
            SetSynchronizationContext (this);
            try {
                var end = DateTime.Now.AddMilliseconds (timeoutMs);
                Action work;
                while (queue.TryTake (out work, pending > 0 ? (int)Math.Max (0, (end - DateTime.Now).TotalMilliseconds) : graceMs)) {
                    var task = new Task (work);
                    task.RunSynchronously (workers);
                    if (task.IsFaulted)
                        ExceptionDispatchInfo.Capture (task.Exception.InnerException).Throw ();
                }
            } finally {
                SetSynchronizationContext (previous);
            }
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class String : ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath (path);
        }

        public string AbsolutePath { get; private set; }
    }
}
