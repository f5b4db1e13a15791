// Stand-in for Mono.Android (not served here): Android.App. Activities, dialogs and toasts hand themselves to DeviceHooks.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The running application (set by the device when it creates it).</summary>
        public static Context Context { get; internal set; }

        /// <summary>The UI thread's context: what is posted to it runs on the app's one UI thread.</summary>
        public static System.Threading.SynchronizationContext SynchronizationContext => Looper.MainLooper.Context;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

    }

    public class Service : ContextWrapper
    {
        public Service()
        {
        }

        public Service(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }

    }

    public class Activity : ContextThemeWrapper
    {
        private ViewGroup _content;
        private Window _window;
        private FragmentManager _fragmentManager;

        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Created;
        internal bool Resumed;

        public Activity()
        {
        }

        public Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }
        public bool IsTaskRoot => DeviceHooks.Activities.FirstOrDefault() == this;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        public Window Window => _window ??= new Window(this) { Decor = () => Content };
        public string Title { get; set; }
        public FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
        public View CurrentFocus => null;
        public ScreenOrientation RequestedOrientation { get; set; }
        public Application Application => Application.Context as Application;
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        /// <summary>The root of the content set by SetContentView (views found by id live in it).</summary>
        internal ViewGroup Content => _content ??= new FrameLayout(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnContentChanged()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual bool DispatchTouchEvent(MotionEvent ev) => false;

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(new LayoutInflater(this).Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            _content = view as ViewGroup ?? new FrameLayout(this);
            if (!(view is ViewGroup) && view != null)
            {
                _content.AddView(view);
            }
            OnContentChanged();
        }

        public virtual View FindViewById(int id) => Content.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

        /// <summary>At once on the UI thread, else posted to it.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action);
            }
        }

        public virtual void Finish() => DeviceHooks.Finish(this);

        public void FinishAffinity()
        {
            foreach (var activity in DeviceHooks.Activities.Reverse().ToList())
            {
                activity.Finish();
            }
        }

        public override void StartActivity(Intent intent) => DeviceHooks.Start(this, intent, -1);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual void StartActivityForResult(Intent intent, int requestCode) => DeviceHooks.Start(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        /// <summary>The device grants every permission at once.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray());
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Window _window;
        private bool _created;
        private ViewGroup _content;

        public Dialog(Context context)
        {
            Context = context;
        }

        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public Context Context { get; }
        public Window Window => _window ??= new Window(Context) { Decor = () => Content };
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        /// <summary>The content set by SetContentView (stand-in: the device lists its views).</summary>
        public ViewGroup Content => _content ??= new FrameLayout(Context);

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        public void SetContentView(int layoutResID) => SetContentView(new LayoutInflater(Context).Inflate(layoutResID, null));

        public void SetContentView(View view)
        {
            _content = view as ViewGroup ?? new FrameLayout(Context);
            if (!(view is ViewGroup) && view != null)
            {
                _content.AddView(view);
            }
        }

        public View FindViewById(int id) => Content.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void Create()
        {
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
        }

        public virtual void Show()
        {
            Create();
            if (IsShowing)
            {
                return;
            }
            OnStart();
            IsShowing = true;
            DeviceHooks.Showing(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            DeviceHooks.Dismissed(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

    }

    /// <summary>Keeps title, message and buttons; the device reads them and presses a button with GetButton(which).PerformClick().</summary>
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public View View { get; private set; }

        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        public void SetView(View view)
        {
            View = view;
            if (view != null)
            {
                Content.AddView(view);
            }
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text, Id = whichButton };
            button.SetOnClickListener(new ButtonListener(() =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            }));
            _buttons[whichButton] = button;
        }

        /// <summary>The dialog's own handling of a button: the handler runs, then the dialog goes (an app's Click handler replaces it).</summary>
        private sealed class ButtonListener : Java.Lang.Object, View.IOnClickListener
        {
            private readonly Action _onClick;

            public ButtonListener(Action onClick)
            {
                _onClick = onClick;
            }

            public void OnClick(View v) => _onClick();
        }

        /// <summary>The buttons set, positive first (stand-in: the device lists them).</summary>
        public IEnumerable<Button> Buttons => _buttons.OrderBy(b => -b.Key).Select(b => b.Value);

        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(new AlertDialog(context))
            {
            }

            public Builder(Context context, int themeResId) : this(context)
            {
            }
        }
    }

    /// <summary>What both alert dialog builders (this one and the support library's) do: fill the dialog they make.</summary>
    public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object
        where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : AlertDialog
    {
        private readonly TDialog _dialog;

        protected AlertDialogBuilder(TDialog dialog)
        {
            _dialog = dialog;
        }

        public Context Context => _dialog.Context;

        public TBuilder SetTitle(string title) { _dialog.SetTitle(title); return (TBuilder)this; }
        public TBuilder SetTitle(int titleId) => (TBuilder)this;
        public TBuilder SetMessage(string message) { _dialog.SetMessage(message); return (TBuilder)this; }
        public TBuilder SetIcon(int iconId) => (TBuilder)this;
        public TBuilder SetView(View view) { _dialog.SetView(view); return (TBuilder)this; }
        public TBuilder SetView(View view, int left, int top, int right, int bottom) { _dialog.SetView(view); return (TBuilder)this; }
        public TBuilder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return (TBuilder)this; }
        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Positive, text, handler); return (TBuilder)this; }
        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Negative, text, handler); return (TBuilder)this; }
        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Neutral, text, handler); return (TBuilder)this; }

        public TDialog Create() => _dialog;

        public TDialog Show()
        {
            _dialog.Show();
            return _dialog;
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Show();
            return dialog;
        }
    }

    /// <summary>Keeps the date shown; its positive button hands that date to the listener.</summary>
    public class DatePickerDialog : AlertDialog
    {
        private readonly IOnDateSetListener _listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            _listener = listener;
            UpdateDate(year, month, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) => SetDate());
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public DatePicker DatePicker { get; } = new DatePicker(null);

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        private void SetDate()
        {
            _listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
        }

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    /// <summary>Keeps the time shown; its positive button hands that time to the listener.</summary>
    public class TimePickerDialog : AlertDialog
    {
        private readonly IOnTimeSetListener _listener;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            _listener = listener;
            UpdateTime(hourOfDay, minute);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) => _listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public TimePicker TimePicker { get; } = new TimePicker(null);

        public void UpdateTime(int hourOfDay, int minute)
        {
            TimePicker.Hour = hourOfDay;
            TimePicker.Minute = minute;
        }

        public interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public View View { get; internal set; }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroy()
        {
        }

        internal virtual void Attach(Activity activity, string tag)
        {
            Activity = activity;
            Tag = tag;
            OnAttach(activity);
            OnCreate(null);
            View = OnCreateView(new LayoutInflater(activity), null, null);
            OnActivityCreated(null);
            OnResume();
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        internal override void Attach(Activity activity, string tag)
        {
            base.Attach(activity, tag);
            Dialog = OnCreateDialog(null);
            if (Dialog != null)
            {
                if (View != null)
                {
                    Dialog.SetContentView(View);
                }
                Dialog.Show();
            }
        }

        public void Dismiss() => Dialog?.Dismiss();
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity _activity;

        internal FragmentManager(Activity activity)
        {
            _activity = activity;
        }

        internal List<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this, _activity);

    }

    /// <summary>Commit runs each added fragment's lifecycle at once.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly Activity _activity;
        private readonly List<(Fragment Fragment, string Tag)> _added = new List<(Fragment, string)>();

        internal FragmentTransaction(FragmentManager manager, Activity activity)
        {
            _manager = manager;
            _activity = activity;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            _added.Add((fragment, tag));
            return this;
        }

        public int Commit()
        {
            foreach (var (fragment, tag) in _added)
            {
                _manager.Fragments.Add(fragment);
                fragment.Attach(_activity, tag);
            }
            return 0;
        }
    }

    /// <summary>What a notification shows and where tapping it leads (the device shows it).</summary>
    public class Notification : Java.Lang.Object
    {
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public int Number { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1,
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => DeviceHooks.Notify(id, notification);

        public void Cancel(int id)
        {
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        UpdateCurrent = 0x8000000,
    }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, Intent intent)
        {
            Context = context;
            Intent = intent;
        }

        public Context Context { get; }
        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);

        /// <summary>Starts the intent, as tapping the notification does.</summary>
        public void Send() => DeviceHooks.Start(Context, Intent, -1);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }
}
