// Stand-in for the Android host (not served here): the part of the system a device program drives and watches.
// The phone itself is stubs/Device (README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// The host's side: the activity stack (created, started, resumed, finished as Android does), and what the app
    /// shows (dialogs, toasts, snackbars, notifications, requests for outside activities such as the camera).
    /// </summary>
    public static class DeviceHooks
    {
        private static readonly object Gate = new object();
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> Dialogs = new List<Dialog>();

        /// <summary>A dialog was shown (AlertDialog, ProgressDialog, date/time pickers, the app's own Dialog classes, dialog fragments).</summary>
        public static event Action<Dialog> DialogShown;

        public static event Action<Dialog> DialogDismissed;

        public static event Action<Toast> ToastShown;

        public static event Action<Android.Support.Design.Widget.Snackbar> SnackbarShown;

        /// <summary>An intent that names no activity class of the app (camera, picker, browser...). Answer it with <see cref="ActivityRequest.Answer"/>.</summary>
        public static event Action<ActivityRequest> ActivityRequested;

        public static event Action<int, Notification> NotificationPosted;

        /// <summary>Raised after the activity on top changed (started, finished, brought back).</summary>
        public static event Action<Activity> TopActivityChanged;

        /// <summary>Makes the view for an id that a non-generic FindViewById(id) did not find; null (the default) finds nothing.</summary>
        public static Func<int, Context, View> UnknownView { get; set; }

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (Gate)
                {
                    return Stack.ToList();
                }
            }
        }

        public static Activity TopActivity
        {
            get
            {
                lock (Gate)
                {
                    return Stack.LastOrDefault();
                }
            }
        }

        /// <summary>Dialogs shown and not dismissed, oldest first.</summary>
        public static IReadOnlyList<Dialog> OpenDialogs
        {
            get
            {
                lock (Gate)
                {
                    return Dialogs.ToList();
                }
            }
        }

        /// <summary>Makes the application current and runs its OnCreate, as Android does at process start.</summary>
        public static Application StartApplication(Application application)
        {
            Application.Context = application;
            application.OnCreate();
            return application;
        }

        /// <summary>Starts an activity class with an intent (for example the launcher activity with a deep link as data).</summary>
        public static Activity Launch(Type activityType, Intent intent)
        {
            intent ??= new Intent(Intent.ActionMain);
            intent.Component = new ComponentName(Application.Context, activityType);
            return Start(Application.Context, intent, -1);
        }

        /// <summary>Android's back button: the top activity's OnBackPressed.</summary>
        public static void PressBack() => TopActivity?.OnBackPressed();

        /// <summary>Hands a result to an activity, as when an activity it started for a result ends (on the UI thread).</summary>
        public static void DeliverResult(Activity activity, int requestCode, Result resultCode, Intent data)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                activity?.OnActivityResult(requestCode, resultCode, data);
                ResumeTop();
            }, null);
        }

        internal static Activity Start(Context from, Intent intent, int requestCode)
        {
            var type = intent?.Component?.Type;
            var caller = from as Activity;
            if (type == null || !typeof(Activity).IsAssignableFrom(type) || type.IsAbstract)
            {
                // Started for a result (camera, chooser): the other app covers the caller until it answers.
                if (requestCode >= 0 && caller != null && caller == TopActivity && caller.Resumed)
                {
                    caller.Resumed = false;
                    caller.OnPause();
                    caller.OnStop();
                }
                ActivityRequested?.Invoke(new ActivityRequest(caller, intent, requestCode));
                return null;
            }

            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var launchMode = attribute?.LaunchMode ?? LaunchMode.Multiple;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                FinishAbove(null);
            }

            var top = TopActivity;
            var existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            var singleTop = launchMode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0;
            if (existing != null && (launchMode == LaunchMode.SingleTask || launchMode == LaunchMode.SingleInstance
                || ((intent.Flags & ActivityFlags.ClearTop) != 0 && singleTop) || (existing == top && singleTop)))
            {
                FinishAbove(existing);
                existing.OnNewIntent(intent);
                ResumeTop();
                return existing;
            }
            if (existing != null && (intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                FinishAbove(existing);
                existing.Finish();
                top = TopActivity;
            }

            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            if (top != null && top.Resumed)
            {
                top.Resumed = false;
                top.OnPause();
            }
            lock (Gate)
            {
                Stack.Add(activity);
            }

            activity.OnCreate(null);
            if (!activity.IsFinishing)
            {
                activity.OnStart();
                activity.OnPostCreate(null);
                if (TopActivity == activity)
                {
                    activity.OnResume();
                    activity.Resumed = true;
                }
            }
            activity.Created = true;

            if (top != null && !top.IsFinishing && !top.Resumed)
            {
                if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    top.Finish();
                }
                else if (top.Created)
                {
                    top.OnStop();
                }
            }

            if (activity.IsFinishing)
            {
                Destroy(activity);
                ResumeTop();
            }
            else
            {
                TopActivityChanged?.Invoke(TopActivity);
            }
            return activity;
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            bool wasTop;
            lock (Gate)
            {
                wasTop = Stack.LastOrDefault() == activity;
                if (!Stack.Remove(activity))
                {
                    return;
                }
            }
            if (!activity.Created)
            {
                // Still being started: Start ends it once its OnCreate returns.
                return;
            }
            Destroy(activity);
            if (wasTop)
            {
                ResumeTop();
            }
        }

        private static void FinishAbove(Activity keep)
        {
            foreach (var activity in Activities.Reverse())
            {
                if (activity == keep)
                {
                    return;
                }
                activity.Finish();
            }
        }

        private static void Destroy(Activity activity)
        {
            if (activity.Resumed)
            {
                activity.Resumed = false;
                activity.OnPause();
            }
            activity.OnStop();
            activity.OnDestroy();
            activity.IsDestroyed = true;
            if (activity.Caller != null && activity.RequestCode >= 0)
            {
                activity.Caller.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
        }

        internal static void ResumeTop()
        {
            var top = TopActivity;
            if (top != null && top.Created && !top.Resumed)
            {
                top.OnRestart();
                top.OnStart();
                top.OnResume();
                top.Resumed = true;
            }
            TopActivityChanged?.Invoke(top);
        }

        internal static void Showing(Dialog dialog)
        {
            lock (Gate)
            {
                Dialogs.Add(dialog);
            }
            DialogShown?.Invoke(dialog);
        }

        internal static void Dismissed(Dialog dialog)
        {
            lock (Gate)
            {
                Dialogs.Remove(dialog);
            }
            DialogDismissed?.Invoke(dialog);
        }

        internal static void Toast(Toast toast) => ToastShown?.Invoke(toast);

        internal static void Snackbar(Android.Support.Design.Widget.Snackbar snackbar) => SnackbarShown?.Invoke(snackbar);

        internal static void Notify(int id, Notification notification) => NotificationPosted?.Invoke(id, notification);

        internal static View MakeUnknownView(int id, Context context) => UnknownView?.Invoke(id, context);
    }

    /// <summary>An intent the app started that the device answers (the camera, the picture chooser, a browser...).</summary>
    public sealed class ActivityRequest
    {
        internal ActivityRequest(Activity caller, Intent intent, int requestCode)
        {
            Caller = caller;
            Intent = intent;
            RequestCode = requestCode;
        }

        public Activity Caller { get; }
        public Intent Intent { get; }

        /// <summary>-1 when started without asking for a result.</summary>
        public int RequestCode { get; }

        /// <summary>Hands the answer to the caller's OnActivityResult (nothing when no result was asked for).</summary>
        public void Answer(Result resultCode, Intent data)
        {
            if (Caller != null && RequestCode >= 0)
            {
                Caller.OnActivityResult(RequestCode, resultCode, data);
                DeviceHooks.ResumeTop();
            }
        }
    }
}
