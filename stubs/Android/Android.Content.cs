// Stand-in for Mono.Android (not served here): Android.Content, .PM and .Res; members keep values or return empty objects.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string WindowService = "window";

        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        private Resources _resources;
        private ContentResolver _contentResolver;

        public Context()
        {
        }

        public Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Resources Resources => _resources ??= new Resources();
        public virtual AssetManager Assets => Resources.Assets;
        public virtual string PackageName => "com.talbeto.pro";
        public virtual ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        public virtual ContentResolver ContentResolver => _contentResolver ??= new ContentResolver();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case NotificationService:
                    return new Android.App.NotificationManager();
                case WindowService:
                    return new Android.Views.WindowManager();
                default:
                    return null;
            }
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name ?? string.Empty, out var preferences))
                {
                    preferences = new SharedPreferences();
                    Preferences[name ?? string.Empty] = preferences;
                }
                return preferences;
            }
        }

        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual string GetString(int resId) => string.Empty;

        public virtual void StartActivity(Intent intent)
        {
            Android.App.DeviceHooks.Start(this, intent, -1);
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context BaseContext => this;
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTask = 0x8000,
        NoHistory = 0x40000000,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public ComponentName(Context context, Type type) : this(context?.PackageName, type?.FullName)
        {
            Type = type;
        }

        public string PackageName { get; }
        public string ClassName { get; }

        /// <summary>The activity class this component names (stand-in: the device starts it).</summary>
        public Type Type { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public Intent(Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            Type = o.Type;
            Flags = o.Flags;
            Component = o.Component;
            Package = o.Package;
            if (o.Extras != null)
            {
                Extras = new Bundle(o.Extras);
            }
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public Bundle Extras { get; private set; }
        public ActivityFlags Flags { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }

        private Bundle ExtrasForWrite() => Extras ??= new Bundle();

        public Intent PutExtra(string name, string value) { ExtrasForWrite().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { ExtrasForWrite().PutInt(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { ExtrasForWrite().PutParcelable(name, value); return this; }

        public Intent PutExtras(Bundle extras)
        {
            ExtrasForWrite().PutAll(extras);
            return this;
        }

        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name) as Java.Lang.Object;
        public Java.IO.ISerializable GetSerializableExtra(string name) => Extras?.GetSerializable(name);

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }

        /// <summary>The device answers every intent, so something always handles it.</summary>
        public ComponentName ResolveActivity(PackageManager pm) => Component ?? new ComponentName("device", Action ?? string.Empty);
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        bool Contains(string key);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    /// <summary>Values kept in memory for the process.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public ISharedPreferencesEditor Edit() => this;
        public int GetInt(string key, int defValue) => _values.TryGetValue(key, out var v) && v is int i ? i : defValue;
        public string GetString(string key, string defValue) => _values.TryGetValue(key, out var v) && v is string s ? s : defValue;
        public bool GetBoolean(string key, bool defValue) => _values.TryGetValue(key, out var v) && v is bool b ? b : defValue;
        public bool Contains(string key) => _values.ContainsKey(key);
        public ISharedPreferencesEditor PutInt(string key, int value) { _values[key] = value; return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { _values[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { _values[key] = value; return this; }
        public ISharedPreferencesEditor Remove(string key) { _values.Remove(key); return this; }
        public bool Commit() => true;
        public void Apply() { }
    }

    /// <summary>Answers a query with one row whose "_data" column is the uri's path (a file the device handed over).</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return new Android.Database.Cursor(projection ?? new string[0], uri?.Path);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorPortrait = 7,
    }

    public class PackageManager : Java.Lang.Object
    {
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Icon { get; set; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = Android.Util.DisplayMetrics.Device();
        public AssetManager Assets { get; } = new AssetManager();

        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.Black;
        public Android.Graphics.Color GetColor(int id, Theme theme) => Android.Graphics.Color.Black;
        public string GetString(int id) => string.Empty;

        public class Theme : Java.Lang.Object
        {
        }
    }

    public class AssetManager : Java.Lang.Object
    {
    }

    public class ColorStateList : Java.Lang.Object
    {
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList();
    }
}
