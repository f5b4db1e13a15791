// Stand-in for Mono.Android (not served here): Android.OS; Bundle keeps its values, Build describes the device stand-in,
// the main Looper is the app's one UI thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle b)
        {
            PutAll(b);
        }

        public void PutAll(Bundle bundle)
        {
            if (bundle == null)
            {
                return;
            }
            foreach (var pair in bundle._values)
            {
                _values[pair.Key] = pair.Value;
            }
        }

        public void PutString(string key, string value) => _values[key] = value;
        public void PutInt(string key, int value) => _values[key] = value;
        public void PutParcelable(string key, IParcelable value) => _values[key] = value;

        private T Read<T>(string key, T defaultValue) => key != null && _values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue);
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public IParcelable GetParcelable(string key) => Read<IParcelable>(key, null);
        public Java.IO.ISerializable GetSerializable(string key) => Read<Java.IO.ISerializable>(key, null);

        /// <summary>Java objects come back as they were put; a string comes back as a Java string.</summary>
        public Java.Lang.Object Get(string key)
        {
            if (key == null || !_values.TryGetValue(key, out var value))
            {
                return null;
            }
            return value as Java.Lang.Object ?? (value is string s ? new Java.Lang.String(s) : null);
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
    }

    public static class Build
    {
        public static string Device { get; set; } = "generic_x86";
        public static string Model { get; set; } = "Android SDK built for x86";

        public static class VERSION
        {
            public static string BaseOs { get; set; } = string.Empty;
            public static string Release { get; set; } = "9";
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    /// <summary>Posted work runs on the UI thread (the main looper) after its delay.</summary>
    public class Handler : Java.Lang.Object
    {
        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => Looper.MainLooper.Post(action));
            return true;
        }
    }

    /// <summary>
    /// The app's one UI thread: work posted to it runs one at a time, in order, and its synchronisation context
    /// (Application.SynchronizationContext) brings an await begun on it back to it. Started on first use.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Lazy<Looper> Main = new Lazy<Looper>(() => new Looper());
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private readonly Thread _thread;

        private Looper()
        {
            Context = new LooperContext(this);
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper MainLooper => Main.Value;

        internal SynchronizationContext Context { get; }

        internal bool IsCurrentThread => Thread.CurrentThread == _thread;

        internal void Post(Action action) => _queue.Add((_ => action(), null));

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                callback(state);
            }
        }

        private sealed class LooperContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback callback, object state) => _looper._queue.Add((callback, state));

            /// <summary>Runs the work on the UI thread and waits for it (at once when called there).</summary>
            public override void Send(SendOrPostCallback callback, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    callback(state);
                    return;
                }
                var done = new TaskCompletionSource<bool>();
                Post(_ =>
                {
                    try
                    {
                        callback(state);
                        done.SetResult(true);
                    }
                    catch (Exception e)
                    {
                        done.SetException(e);
                    }
                }, null);
                done.Task.GetAwaiter().GetResult();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }
}
