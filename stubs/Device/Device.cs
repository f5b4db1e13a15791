// Stand-in for the phone (no Android device here): plays the host's part, as Android does, and shows the screen on top.
// The Android and MvvmCross stand-ins keep process-wide state: one app process per program, a new Device is the same phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using TalbeTo.Core.ViewModels.Base;
using SupportFragmentActivity = Android.Support.V4.App.FragmentActivity;

namespace Device
{
    /// <summary>
    /// The phone: Boot starts the app from its launcher activity, Execute runs one line of the user
    /// (set, run, press, tap, swipe, pick, back, push, open, screen, quit); both return the text shown.
    /// </summary>
    public sealed class Device
    {
        private const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
        private const string InstanceIdEvent = "com.google.firebase.INSTANCE_ID_EVENT";
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300);
        private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(20);
        private static readonly TimeSpan StuckNavigation = TimeSpan.FromSeconds(5);

        private static readonly Dictionary<int, string> IdNames = new Dictionary<int, string>();
        private readonly object _gate = new object();
        private readonly List<string> _news = new List<string>();
        private readonly List<Snackbar> _snackbars = new List<Snackbar>();
        private readonly Dictionary<IMvxNavigateEventArgs, DateTime> _navigations = new Dictionary<IMvxNavigateEventArgs, DateTime>();
        private readonly HashSet<IMvxViewModel> _watched = new HashSet<IMvxViewModel>();
        private static readonly Network Net = new Network();
        private Type[] _appTypes;
        private Type _launcher;
        private FirebaseMessagingService _messaging;
        private Notification _notification;
        private ActivityRequest _request;
        private IMvxNavigationService _navigation;
        private DateTime _lastChange = DateTime.UtcNow;
        private int _shown;
        private int _shownBefore;
        private DateTime _lineStarted;

        public Device()
        {
            Net.Changed = Touch;
            DeviceHooks.ToastShown += toast => Note("Toast: " + toast.Text);
            DeviceHooks.SnackbarShown += snackbar => { lock (_gate) { _snackbars.Add(snackbar); } Touch(); };
            DeviceHooks.NotificationPosted += (id, notification) =>
            {
                _notification = notification;
                Note($"Notification: {notification.ContentTitle}: {notification.ContentText} [{notification.Number}] -> {notification.ContentIntent?.Intent?.DataString}  (open)");
            };
            DeviceHooks.ActivityRequested += request =>
            {
                _request = request;
                Note($"The app asks for {request.Intent?.Action} {request.Intent?.Type}".TrimEnd() + (request.RequestCode >= 0 ? "  (pick <file>, back)" : ""));
            };
            DeviceHooks.DialogShown += dialog => Touch();
            DeviceHooks.DialogDismissed += dialog => Touch();
            // A request ends when the screen changes (answered, here or by DeviceHooks.DeliverResult).
            DeviceHooks.TopActivityChanged += activity => { _request = null; Touch(); };
        }

        public bool Quit { get; private set; }

        /// <summary>Process start: the [Application] class, then the launcher activity with the deep link as the intent's data.</summary>
        public string Boot(string deepLink = null) => OnUiThread(async () =>
        {
            _appTypes = AppTypes();
            var application = _appTypes.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            _launcher = _appTypes.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            DeviceHooks.UnknownView ??= InflatedViews(_appTypes);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(DataFolder, "Documents")).FullName);
            // An earlier run of the app in this program ends first: its screens go, and what it still had in flight lands.
            for (var i = 0; i < 100 && (Net.Busy || DeviceHooks.Activities.Count > 0 || DeviceHooks.OpenDialogs.Count > 0); i++)
            {
                DeviceHooks.OpenDialogs.Reverse().ToList().ForEach(dialog => dialog.Dismiss());
                DeviceHooks.Activities.Reverse().ToList().ForEach(activity => activity.Finish());
                await Task.Delay(50);
            }
            DeviceHooks.StartApplication((Application)Activator.CreateInstance(application));
            DeviceHooks.Launch(_launcher, deepLink == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(deepLink)));
            DeliverFirebaseToken();
            await SettleAsync(null);
            return null;
        });

        public string Screen()
        {
            var text = new StringBuilder();
            lock (_gate)
            {
                _news.ForEach(line => text.AppendLine(line));
                _news.Clear();
            }
            var top = DeviceHooks.TopActivity;
            if (top == null)
            {
                text.AppendLine("(no screen: the app is not open)");
            }
            foreach (var (viewModel, where) in ScreenViewModels())
            {
                Describe(viewModel, where, text);
            }
            if (top != null && (top as IMvxView)?.ViewModel == null)
            {
                text.AppendLine($"== {top.GetType().Name}");
            }
            foreach (var dialog in Dialogs())
            {
                var alert = dialog as AlertDialog;
                var texts = string.Join(" | ", new[] { alert?.Title, alert?.Message }.Concat(Views(dialog.Content).OfType<TextView>()
                    .Where(v => !v.HasOnClickListeners).Select(v => v.Text)).Where(s => !string.IsNullOrEmpty(s)));
                text.AppendLine($"Dialog ({dialog.GetType().Name}): {texts}  buttons: [{string.Join("] [", Buttons(dialog).Select(b => b.Label))}]");
            }
            lock (_gate)
            {
                _snackbars.RemoveAll(s => !s.IsShown);
                _snackbars.ForEach(s => text.AppendLine($"Snackbar: {s.Text}  buttons: [{s.ActionText}]"));
            }
            return text.ToString();
        }

        /// <summary>One line of the user; returns what the device shows after it.</summary>
        public string Execute(string line) => OnUiThread(async () =>
        {
            var (verb, rest) = Split(line ?? "");
            verb = verb.ToLowerInvariant();
            if (verb == "" || verb == "screen")
            {
                return verb == "" ? "" : null;
            }
            if (verb == "quit")
            {
                Quit = true;
                return null;
            }
            if (verb != "press")
            {
                TimeOutSnackbars();
            }
            Touch();
            _shownBefore = _shown;
            _lineStarted = DateTime.UtcNow;
            switch (verb)
            {
                case "set":
                    return await SetAsync(rest);
                case "run":
                    return await RunAsync(rest);
                case "press":
                    return await PressAsync(rest);
                case "pick":
                    return await PickAsync(rest);
                case "tap":
                    return await TapAsync(rest);
                case "swipe":
                    return await SwipeAsync(rest);
                case "back":
                    return await BackAsync();
                case "push":
                    return await PushAsync(rest);
                case "open":
                    return await OpenAsync();
                default:
                    return $"Unknown command '{verb}'. Commands: set <Property> <value>, run <Command> [arg], press <button>, tap <view id>, swipe #List.n [left|right], pick <file>, back, push key=value..., open, screen, quit\n";
            }
        });

        /// <summary>Types into a field: a property of the screen, or of a list row ("#List.n.Property").</summary>
        private async Task<string> SetAsync(string rest)
        {
            var (name, value) = Split(rest);
            var dot = name.LastIndexOf('.');
            var row = name.StartsWith("#") && dot > 0 ? Argument(name.Substring(0, dot), null) : null;
            var found = (row == null ? Members(name).Select(m => (Owner: (object)m.ViewModel, m.Property))
                    : Properties(row).Where(p => p.Name == name.Substring(dot + 1)).Select(p => (Owner: row, Property: p)))
                .FirstOrDefault(m => m.Property.CanWrite && m.Property.SetMethod.IsPublic && !IsCommand(m.Property));
            if (found.Property == null)
            {
                return $"No property '{name}' to set on this screen.\n";
            }
            found.Property.SetValue(found.Owner, Argument(value == "\"\"" ? "" : value, found.Property.PropertyType));
            await SettleAsync(null);
            return null;
        }

        private async Task<string> RunAsync(string rest)
        {
            var (name, argText) = Split(rest);
            var (ranOn, command) = Members(name).Where(m => IsCommand(m.Property)).Select(m => (m.ViewModel, Command: m.Property.GetValue(m.ViewModel) as ICommand))
                .FirstOrDefault(c => c.Command != null && Offered(c.Command));
            if (command == null)
            {
                return $"No command '{name}' on this screen.\n";
            }
            var parameterType = command.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxCommand<>))?.GetGenericArguments()[0];
            var parameter = argText == "" ? null : Argument(argText, parameterType);
            if (!Enabled(ranOn, name.Substring(name.LastIndexOf('.') + 1), command, parameter))
            {
                return $"{name} is disabled: nothing happens.\n";
            }
            Task work = null;
            if (command is IMvxAsyncCommand asyncCommand)
            {
                work = asyncCommand.ExecuteAsync(parameter);
            }
            else if (parameterType != null && typeof(IMvxAsyncCommand<>).MakeGenericType(parameterType).IsInstanceOfType(command))
            {
                work = (Task)typeof(IMvxAsyncCommand<>).MakeGenericType(parameterType).GetMethod("ExecuteAsync").Invoke(command, new[] { parameter });
            }
            else
            {
                command.Execute(parameter);
            }
            await SettleAsync(work, ranOn);
            return null;
        }

        private async Task<string> PressAsync(string rest)
        {
            var dialog = Dialogs().LastOrDefault();
            var button = dialog == null ? default : Buttons(dialog)
                .Where(b => rest.Equals(b.Label, StringComparison.OrdinalIgnoreCase) || rest.StartsWith(b.Label + " ", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(b => b.Label.Length).FirstOrDefault();
            if (button.View != null)
            {
                var value = rest.Substring(button.Label.Length).Trim();
                if (value != "")
                {
                    Fill(dialog, value);
                }
                button.View.PerformClick();
            }
            else
            {
                Snackbar snackbar;
                lock (_gate)
                {
                    snackbar = _snackbars.LastOrDefault(s => s.IsShown && rest.Equals(s.ActionText, StringComparison.OrdinalIgnoreCase));
                }
                if (snackbar == null)
                {
                    return $"No button '{rest}' shown.\n";
                }
                snackbar.PressAction();
            }
            await SettleAsync(null);
            return null;
        }

        /// <summary>Taps a view of the screen by its id's name (Resource.Id), as the code names it: a dialog's, a fragment's, the activity's.</summary>
        private async Task<string> TapAsync(string name)
        {
            var id = IdNames.FirstOrDefault(n => n.Value == name).Key;
            var top = DeviceHooks.TopActivity;
            var roots = Dialogs().Select(d => (View)d.Content).Reverse()
                .Concat(Fragments(top).Where(f => f.IsVisible).Select(f => f.View).Reverse());
            var view = id == 0 ? null : roots.SelectMany(Views).FirstOrDefault(v => v.Id == id && v.HasOnClickListeners) ?? top?.FindViewById(id);
            if (view?.HasOnClickListeners != true)
            {
                return $"No view '{name}' to tap on this screen.\n";
            }
            view.PerformClick();
            await SettleAsync(null);
            return null;
        }

        /// <summary>Swipes row n of a list away ("#List.n [left|right]") through the ItemTouchHelper that the screen attached to its list.</summary>
        private async Task<string> SwipeAsync(string rest)
        {
            var (row, way) = Split(rest);
            var top = DeviceHooks.TopActivity;
            if (row == "pages")
            {
                // A finger swipe on a pager of pages (the plan cards): left shows the next page, right the previous one.
                var pager = top == null ? null : Views(top.Window.DecorView).OfType<Android.Support.V4.View.ViewPager>().FirstOrDefault();
                if (pager?.Adapter == null)
                {
                    return "No pages on this screen can be swiped.\n";
                }
                pager.CurrentItem = Math.Clamp(pager.CurrentItem + (way.Equals("right", StringComparison.OrdinalIgnoreCase) ? -1 : 1), 0, pager.Adapter.Count - 1);
                await SettleAsync(null);
                return null;
            }
            var item = Argument(row, null);
            var shown = ScreenViewModels().Select(s => s.ViewModel).ToList();
            var fragments = Fragments(top);
            var hidden = fragments.Where(f => !f.IsVisible || !shown.Contains((f as IMvxView)?.ViewModel)).Select(f => f.View).ToHashSet();
            var (list, helper) = fragments.Select(f => f.View).Where(v => v != null && !hidden.Contains(v)).Reverse().Append(top?.Window.DecorView)
                .Where(v => v != null).SelectMany(Views).OfType<RecyclerView>().Where(r => !Ancestors(r).Any(hidden.Contains))
                .SelectMany(r => Enumerable.Range(0, r.ItemDecorationCount).Select(r.GetItemDecorationAt).OfType<ItemTouchHelper>().Select(h => (List: r, Helper: h)))
                .FirstOrDefault();
            if (helper == null)
            {
                return "No list on this screen can be swiped.\n";
            }
            var holder = new MvxRecyclerViewHolder(new FrameLayout(list.Context), new MvxAndroidBindingContext(list.Context, item));
            if (!helper.Swipe(holder, int.Parse(row.Substring(row.LastIndexOf('.') + 1).TrimStart('#')) - 1,
                way.Equals("right", StringComparison.OrdinalIgnoreCase) ? ItemTouchHelper.Right : ItemTouchHelper.Left))
            {
                return $"The row does not move {(way == "" ? "left" : way)}.\n";
            }
            await SettleAsync(null);
            return null;
        }

        /// <summary>Answers the camera or the picture chooser with a file, as the phone's camera or gallery app would.</summary>
        private async Task<string> PickAsync(string path)
        {
            var request = _request;
            if (request == null || request.RequestCode < 0)
            {
                return "Nothing asks for a picture now.\n";
            }
            if (!File.Exists(path))
            {
                return $"No file '{path}'.\n";
            }
            _request = null;
            var data = new Intent();
            if (request.Intent?.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                data.PutExtra("data", new Android.Graphics.Bitmap(File.ReadAllBytes(path)));
            }
            else
            {
                if (request.Intent?.Action == Intent.ActionPick)
                {
                    // The gallery hands out a media-store path: images and videos apart.
                    var video = new[] { ".mp4", ".3gp", ".mov", ".mkv", ".webm" }.Contains(Path.GetExtension(path).ToLowerInvariant());
                    var copy = Path.Combine(Path.GetTempPath(), "device-media", video ? "video" : "images", Path.GetFileName(path));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(path, copy, true);
                    path = copy;
                }
                data.Data = Android.Net.Uri.FromFile(path);
            }
            request.Answer(Result.Ok, data);
            await SettleAsync(null);
            return null;
        }

        /// <summary>Android's back: it leaves the camera or chooser, cancels a dialog, else goes to the activity on top.</summary>
        private async Task<string> BackAsync()
        {
            var dialog = Dialogs().LastOrDefault();
            var request = _request;
            if (request != null)
            {
                _request = null;
                request.Answer(Result.Canceled, null);
            }
            else if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
            }
            else
            {
                DeviceHooks.PressBack();
            }
            await SettleAsync(null);
            return null;
        }

        /// <summary>A push message for the app's messaging service.</summary>
        private async Task<string> PushAsync(string rest)
        {
            _messaging ??= (FirebaseMessagingService)StartService(MessagingEvent);
            if (_messaging == null)
            {
                return "The app has no messaging service.\n";
            }
            var data = new Dictionary<string, string>();
            foreach (var pair in Words(rest))
            {
                var at = pair.IndexOf('=');
                data[at < 0 ? pair : pair.Substring(0, at)] = at < 0 ? "" : pair.Substring(at + 1);
            }
            _messaging.OnMessageReceived(new RemoteMessage(data));
            await SettleAsync(null);
            return null;
        }

        /// <summary>
        /// What Firebase does on a phone's first start: it makes the phone's token and hands it to the app's instance-id
        /// service (found by its [Service] and intent filter). The token is kept with the phone's store.
        /// </summary>
        private void DeliverFirebaseToken()
        {
            var file = Path.Combine(DataFolder, "firebase-token");
            if (File.Exists(file))
            {
                Firebase.Iid.FirebaseInstanceId.Instance.Token = File.ReadAllText(file);
                return;
            }
            Firebase.Iid.FirebaseInstanceId.Instance.Token = "phone-" + Guid.NewGuid().ToString("N");
            File.WriteAllText(file, Firebase.Iid.FirebaseInstanceId.Instance.Token);
            (StartService(InstanceIdEvent) as Firebase.Iid.FirebaseInstanceIdService)?.OnTokenRefresh();
        }

        /// <summary>Creates the app's service for an intent action, as Android finds it: its [Service] and intent filter.</summary>
        private Service StartService(string action)
        {
            var type = _appTypes?.FirstOrDefault(t => t.GetCustomAttribute<ServiceAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions?.Contains(action) == true));
            var service = type == null ? null : (Service)Activator.CreateInstance(type, true);
            service?.OnCreate();
            return service;
        }

        /// <summary>The phone's storage: the stand-ins' store folder (TALBETO_DATA_DIR, see Plugin.Settings).</summary>
        private static string DataFolder => Directory.CreateDirectory(Environment.GetEnvironmentVariable("TALBETO_DATA_DIR") is string dir && dir != ""
            ? dir : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalbeTo")).FullName;

        /// <summary>Taps the last notification: its link goes to the launcher activity (the app's intent filter) as a new intent.</summary>
        private async Task<string> OpenAsync()
        {
            var intent = _notification?.ContentIntent?.Intent;
            if (intent == null)
            {
                return "No notification to open.\n";
            }
            _notification = null;
            DeviceHooks.Launch(_launcher, intent);
            await SettleAsync(null);
            return null;
        }

        /// <summary>
        /// Waits until the work is done (or has shown a screen that waits for a result, or waits for the user), nothing
        /// loads, the spinner of the view model it ran on is gone, and the screen has been quiet a moment.
        /// </summary>
        private async Task SettleAsync(Task work, IMvxViewModel ranOn = null)
        {
            var started = DateTime.UtcNow;
            var cpu = Process.GetCurrentProcess().TotalProcessorTime;
            while (DateTime.UtcNow - started < MaxWait)
            {
                await Task.Delay(50);
                // The app still computing (a first call's setup, a large answer) is not quiet yet: over half a core busy.
                var used = Process.GetCurrentProcess().TotalProcessorTime - cpu;
                cpu += used;
                var computing = used.TotalMilliseconds > 25 && DateTime.UtcNow - _lastChange < StuckNavigation;
                var waitingForUser = _request?.RequestCode >= 0 || Dialogs().Any(d => !(d is ProgressDialog));
                var spinning = ranOn is CyveVia.Core.ViewModels.Base.BaseViewModel busy && busy.IsBusy && _shown == _shownBefore
                    && ScreenViewModels().Any(v => v.ViewModel == ranOn) && DateTime.UtcNow - _lastChange < StuckNavigation;
                if ((!waitingForUser && ((work?.IsCompleted == false && _shown == _shownBefore) || Loading() || spinning)) || DateTime.UtcNow - _lastChange < Quiet || computing)
                {
                    continue;
                }
                if (work?.IsFaulted == true)
                {
                    Note($"Error: {work.Exception.GetBaseException().GetType().Name}: {work.Exception.GetBaseException().Message}");
                }
                return;
            }
            Note("(still busy after " + MaxWait.TotalSeconds + " s)");
        }

        private bool Loading()
        {
            if (_navigation == null && Mvx.IoCProvider.TryResolve(out IMvxNavigationService navigation))
            {
                _navigation = navigation;
                navigation.BeforeNavigate += (s, e) => { lock (_gate) { _navigations[e] = DateTime.UtcNow; } Touch(); };
                // A screen counts as shown by this line when its navigation began in it.
                navigation.AfterNavigate += (s, e) =>
                {
                    lock (_gate)
                    {
                        _shown += _navigations.TryGetValue(e, out var began) && began >= _lineStarted ? 1 : 0;
                        _navigations.Remove(e);
                    }
                    Touch();
                };
            }
            if (Net.Busy)
            {
                return true;
            }
            lock (_gate)
            {
                foreach (var stuck in _navigations.Where(n => DateTime.UtcNow - n.Value > StuckNavigation).ToList())
                {
                    _navigations.Remove(stuck.Key);
                    _news.Add($"(the app did not finish showing {stuck.Key.ViewModel?.GetType().Name})");
                }
                if (_navigations.Count > 0)
                {
                    return true;
                }
            }
            foreach (var (viewModel, _) in ScreenViewModels())
            {
                lock (_gate)
                {
                    if (_watched.Add(viewModel) && viewModel is INotifyPropertyChanged notifying)
                    {
                        notifying.PropertyChanged += (s, e) => Touch();
                    }
                }
                if ((viewModel as MvxViewModel)?.InitializeTask?.IsNotCompleted == true || Properties(viewModel)
                    .Where(p => p.PropertyType == typeof(MvxNotifyTask) || IsCommand(p)).Select(p => Value(p, viewModel))
                    .Any(v => (v as MvxNotifyTask)?.IsNotCompleted == true || (v as MvxAsyncCommandBase)?.IsRunning == true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The view models on screen: the top activity's, then its visible fragments' (a tabbed screen: the selected tab's; a
        /// pager: the page in front), each followed by its visible child fragments' (the chat tab's chat list).
        /// </summary>
        private List<(IMvxViewModel ViewModel, string Where)> ScreenViewModels()
        {
            var list = new List<(IMvxViewModel, string)>();
            var top = DeviceHooks.TopActivity;
            var main = (top as IMvxView)?.ViewModel;
            if (main != null)
            {
                list.Add((main, top.GetType().Name));
            }
            var tabs = main is LandingViewModel landing ? landing.TabViewModels.Values.OfType<IMvxViewModel>().ToList() : new List<IMvxViewModel>();
            var selected = main is LandingViewModel shown && shown.TabViewModels.TryGetValue(shown.SelectedTabIndex, out var tab) ? tab : null;
            void AddShown(IEnumerable<Android.Support.V4.App.Fragment> fragments, string where)
            {
                foreach (var fragment in fragments.ToList())
                {
                    var viewModel = (fragment as IMvxView)?.ViewModel;
                    if (viewModel != null && fragment.IsVisible && fragment.UserVisibleHint && (!tabs.Contains(viewModel) || viewModel == selected))
                    {
                        list.Add((viewModel, fragment.GetType().Name + " in " + where));
                        AddShown(fragment.ChildFragmentManager.Fragments, fragment.GetType().Name + " in " + where);
                    }
                }
            }
            AddShown((top as SupportFragmentActivity)?.SupportFragmentManager.Fragments ?? new List<Android.Support.V4.App.Fragment>(), top?.GetType().Name);
            return list;
        }

        /// <summary>The top activity's fragments, each followed by the child fragments of the ones added (nested as on screen).</summary>
        private static List<Android.Support.V4.App.Fragment> Fragments(Android.App.Activity top, Android.Support.V4.App.Fragment parent = null)
        {
            var fragments = parent != null ? parent.ChildFragmentManager.Fragments : (top as SupportFragmentActivity)?.SupportFragmentManager.Fragments;
            return (fragments ?? new List<Android.Support.V4.App.Fragment>()).ToList()
                .SelectMany(f => new[] { f }.Concat(f.IsAdded ? Fragments(top, f) : new List<Android.Support.V4.App.Fragment>())).ToList();
        }

        private void Describe(IMvxViewModel viewModel, string where, StringBuilder text)
        {
            text.AppendLine($"== {viewModel.GetType().Name}  ({where})");
            foreach (var property in Properties(viewModel).Where(p => !IsCommand(p)))
            {
                var value = Value(property, viewModel);
                if (Items(value) is List<(object Group, object Item)> list)
                {
                    text.AppendLine($"  {property.Name}: {list.Count} item(s)");
                    for (var i = 0; i < list.Count; i++)
                    {
                        text.AppendLine($"    {i + 1}. " + (list[i].Group == null ? "" : $"[{list[i].Group}] ") + Format(list[i].Item, true));
                    }
                }
                else
                {
                    text.AppendLine($"  {property.Name} = {Format(value, true)}");
                }
            }
            // The field messages that the screen shows under its fields (Helper.Errors), field and message.
            var errors = Properties(viewModel).Where(p => p.PropertyType == typeof(CyveVia.Core.ViewModels.Base.BaseViewModelCommon))
                .Select(p => (Value(p, viewModel) as CyveVia.Core.ViewModels.Base.BaseViewModelCommon)?.Errors).FirstOrDefault(e => e != null);
            foreach (var error in errors?.Where(e => !string.IsNullOrEmpty(e.Value)).ToList() ?? new List<KeyValuePair<string, string>>())
            {
                text.AppendLine($"  Message under {error.Key}: {error.Value}");
            }
            var commands = Properties(viewModel).Where(IsCommand).Select(p => (p.Name, Command: Value(p, viewModel) as ICommand))
                .Where(c => c.Command != null && Offered(c.Command)).Select(c => c.Name + (Enabled(viewModel, c.Name, c.Command, null) ? "" : " (disabled)"));
            text.AppendLine("  Commands: " + string.Join(", ", commands));
        }

        /// <summary>
        /// The screen offers what its view shows: the side menu's banking info and quotes entries only
        /// for a premium plan, as BaseSideMenuActivity sets them visible.
        /// </summary>
        private bool Offered(ICommand command)
        {
            foreach (var (viewModel, _) in ScreenViewModels())
            {
                if (viewModel is BaseSideMenuViewModel side && !side.IsPremium
                    && (command == side.ShowBankingInfoViewModelCommand || command == side.ShowQuotesViewModelCommand))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Properties named on this screen, the latest shown view model first; "Type.Name" picks a view model.</summary>
        private IEnumerable<(IMvxViewModel ViewModel, PropertyInfo Property)> Members(string name)
        {
            var dot = name.LastIndexOf('.');
            var owner = dot < 0 ? null : name.Substring(0, dot);
            var member = name.Substring(dot + 1);
            return ScreenViewModels().AsEnumerable().Reverse()
                .Where(s => owner == null || s.ViewModel.GetType().Name == owner)
                .SelectMany(s => Properties(s.ViewModel).Where(p => p.Name == member).Select(p => (s.ViewModel, p)));
        }

        /// <summary>Text, a number, or "#n" / "#List.n": item n of a list on the screen.</summary>
        private object Argument(string text, Type type)
        {
            if (text.StartsWith("#") && text.Length > 1)
            {
                var dot = text.LastIndexOf('.');
                var listName = dot < 0 ? null : text.Substring(1, dot - 1);
                var index = int.Parse(text.Substring(dot + 1).TrimStart('#')) - 1;
                var lists = ScreenViewModels().AsEnumerable().Reverse().SelectMany(s => Properties(s.ViewModel)
                    .Where(p => !IsCommand(p) && (listName == null || p.Name == listName))
                    .Select(p => Items(Value(p, s.ViewModel))).Where(l => l != null).Select(l => l.Select(i => i.Item).ToList()));
                var list = lists.FirstOrDefault(l => index < l.Count && (type == null || type.IsInstanceOfType(l[index])))
                    ?? throw new ArgumentException($"No item {text} on this screen.");
                return list[index];
            }
            var target = Nullable.GetUnderlyingType(type ?? typeof(string)) ?? type ?? typeof(string);
            if (target == typeof(string) || target == typeof(object))
            {
                return text;
            }
            return target.IsEnum ? Enum.Parse(target, text, true) : Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        /// <summary>A value typed into the dialog: its date or time picker, else its first text field.</summary>
        private static void Fill(Dialog dialog, string value)
        {
            if (dialog is DatePickerDialog datePicker)
            {
                var date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                datePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            }
            else if (dialog is TimePickerDialog timePicker)
            {
                var time = TimeSpan.Parse(value, CultureInfo.InvariantCulture);
                timePicker.UpdateTime(time.Hours, time.Minutes);
            }
            else if (Views(dialog.Content).OfType<EditText>().FirstOrDefault() is EditText field)
            {
                field.Text = value;
            }
        }

        /// <summary>The dialogs shown over the top activity (a dialog belongs to its activity's window).</summary>
        private static List<Dialog> Dialogs() => DeviceHooks.OpenDialogs
            .Where(d => !(d.Context is Android.App.Activity) || d.Context == DeviceHooks.TopActivity).ToList();

        /// <summary>A dialog's buttons; in a dialog of the app's own layout, the views that react to a tap (named by their text, else their id).</summary>
        private static IEnumerable<(string Label, View View)> Buttons(Dialog dialog)
        {
            var buttons = (dialog as AlertDialog)?.Buttons.Select(b => (Label: b.Text ?? ((DialogButtonType)b.Id).ToString(), View: (View)b)).ToList();
            return buttons?.Count > 0 ? buttons : Views(dialog.Content).Where(v => v.HasOnClickListeners)
                .Select(v => (Label: Views(v).OfType<TextView>().Select(t => t.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t))
                    ?? IdNames.GetValueOrDefault(v.Id) ?? v.GetType().Name + v.Id, View: v));
        }

        private static IEnumerable<View> Views(View view)
        {
            yield return view;
            for (var i = 0; i < ((view as ViewGroup)?.ChildCount ?? 0); i++)
            {
                foreach (var child in Views(((ViewGroup)view).GetChildAt(i)))
                {
                    yield return child;
                }
            }
        }

        private static IEnumerable<View> Ancestors(View view)
        {
            for (var v = view; v != null; v = v.Parent)
            {
                yield return v;
            }
        }

        private static IEnumerable<PropertyInfo> Properties(object viewModel) => viewModel.GetType()
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead
                && !(viewModel is IMvxViewModel && p.DeclaringType.Assembly == typeof(MvxViewModel).Assembly))
            .GroupBy(p => p.Name).Select(g => g.First());

        private static bool IsCommand(PropertyInfo property) => typeof(ICommand).IsAssignableFrom(property.PropertyType);

        private static object Value(PropertyInfo property, object owner)
        {
            try
            {
                return property.GetValue(owner);
            }
            catch (Exception e)
            {
                return new Failed(e.GetBaseException().Message);
            }
        }

        /// <summary>A command can run, and the views bound to it on screen (if any) are not all disabled (a button bound to EnableButton).</summary>
        private static bool Enabled(IMvxViewModel viewModel, string name, ICommand command, object parameter)
        {
            var top = DeviceHooks.TopActivity;
            var owners = new object[] { top }.Concat(Fragments(top))
                .OfType<IMvxBindingContextOwner>().Where(o => o.BindingContext?.DataContext == viewModel);
            var views = owners.SelectMany(o => o.BindingContext.Bindings).Where(b => b.SourcePath == name).Select(b => b.Target).OfType<View>().ToList();
            try
            {
                return command.CanExecute(parameter) && (views.Count == 0 || views.Any(v => v.Enabled));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A list's items; a dictionary of lists (a sectioned list) gives its sections' items in order, with their section.</summary>
        private static List<(object Group, object Item)> Items(object value)
        {
            if (!(value is IEnumerable items) || value is string || value is byte[])
            {
                return null;
            }
            if (value is IDictionary dictionary && dictionary.Values.Cast<object>().All(v => v is IEnumerable && !(v is string)))
            {
                return dictionary.Keys.Cast<object>().SelectMany(k => ((IEnumerable)dictionary[k]).Cast<object>().Select(i => (k, i))).ToList();
            }
            return items.Cast<object>().Select(i => ((object)null, i)).ToList();
        }

        private static string Format(object value, bool nested)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string text:
                    return "\"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";
                case byte[] bytes:
                    return $"({bytes.Length} bytes)";
                case Failed failed:
                    return "(error: " + failed.Message + ")";
                case MvxNotifyTask task:
                    return task.Status.ToString();
                case IMvxViewModel viewModel:
                    return viewModel.GetType().Name;
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value.ToString();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                return Format(type.GetProperty("Key").GetValue(value), false) + ": " + Format(type.GetProperty("Value").GetValue(value), false);
            }
            if (!nested || value is IEnumerable)
            {
                return type.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object) ? value.ToString() : type.Name;
            }
            var parts = Properties(value).Select(p => (p.Name, Value: Value(p, value)))
                .Where(p => p.Value != null && (p.Value is string || p.Value is IFormattable || p.Value.GetType().IsPrimitive))
                .Select(p => p.Name + "=" + Format(p.Value, false)).ToList();
            return parts.Count == 0 ? type.Name : "{" + string.Join(", ", parts) + "}";
        }

        private void TimeOutSnackbars()
        {
            List<Snackbar> shown;
            lock (_gate)
            {
                shown = _snackbars.Where(s => s.IsShown).ToList();
            }
            shown.ForEach(s => s.TimeOut());
        }

        private static (string Head, string Tail) Split(string text)
        {
            var parts = text.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            return (parts.FirstOrDefault() ?? "", parts.Length > 1 ? parts[1].Trim() : "");
        }

        /// <summary>Words split at spaces, a double-quoted part kept whole (key="two words").</summary>
        private static IEnumerable<string> Words(string text)
        {
            var word = new StringBuilder();
            var quoted = false;
            foreach (var c in text + " ")
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ' ' && !quoted)
                {
                    if (word.Length > 0)
                    {
                        yield return word.ToString();
                    }
                    word.Clear();
                }
                else
                {
                    word.Append(c);
                }
            }
        }

        /// <summary>The app's Android types, as its manifest lists them: the app assembly and the Android assemblies it references.</summary>
        private static Type[] AppTypes()
        {
            var app = Assembly.Load("TalbeTo.Droid");
            return new[] { app }.Concat(app.GetReferencedAssemblies().Select(Assembly.Load)
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "Mono.Android"))).Distinct().SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null).ToArray();
                }
            }).ToArray();
        }

        /// <summary>
        /// Stands in for layout inflation (no layout is written): a view looked up by id alone, FindViewById(id), or a
        /// layout inflated, is made of the type that the app's code casts it to (read from the app's IL).
        /// </summary>
        private static Func<int, Context, View> InflatedViews(IEnumerable<Type> types)
        {
            var opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null))
                .ToDictionary(o => (ushort)o.Value);
            var viewTypes = new Dictionary<int, Type>();
            foreach (var field in types.Where(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource").SelectMany(t => t.GetFields())
                .Where(f => f.IsLiteral && f.FieldType == typeof(int)))
            {
                IdNames.TryAdd((int)field.GetRawConstantValue(), field.Name);
            }
            var layouts = types.Where(t => t.Name == "Layout" && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(int))).Select(f => (int)f.GetRawConstantValue()).ToHashSet();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (var method in types.SelectMany(t => t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all))))
            {
                var il = method.GetMethodBody()?.GetILAsByteArray() ?? Array.Empty<byte>();
                var typeArguments = method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null;
                var methodArguments = method.IsGenericMethod ? method.GetGenericArguments() : null;
                int? id = null, lookedUp = null, layout = null;
                for (var i = 0; i < il.Length;)
                {
                    var code = il[i] == 0xFE ? opCodes[(ushort)(0xFE00 | il[i + 1])] : opCodes[il[i]];
                    var at = i + code.Size;
                    i = at + code.OperandType switch
                    {
                        OperandType.InlineNone => 0,
                        OperandType.ShortInlineBrTarget or OperandType.ShortInlineI or OperandType.ShortInlineVar => 1,
                        OperandType.InlineVar => 2,
                        OperandType.InlineI8 or OperandType.InlineR => 8,
                        OperandType.InlineSwitch => 4 + 4 * BitConverter.ToInt32(il, at),
                        _ => 4,
                    };
                    var token = i - at == 4 ? BitConverter.ToInt32(il, at) : 0;
                    var cast = lookedUp != null && (code == OpCodes.Castclass || code == OpCodes.Isinst) ? Resolve(() => method.Module.ResolveType(token, typeArguments, methodArguments)) : null;
                    if (cast != null && typeof(View).IsAssignableFrom(cast))
                    {
                        viewTypes.TryAdd(lookedUp.Value, cast);
                    }
                    var called = code == OpCodes.Call || code == OpCodes.Callvirt ? Resolve(() => method.Module.ResolveMethod(token, typeArguments, methodArguments)) : null;
                    lookedUp = called == null || called.IsGenericMethod ? null
                        : called.Name == "FindViewById" && called.GetParameters().Length == 1 ? id : called.Name == "Inflate" ? layout : null;
                    layout = id != null && layouts.Contains(id.Value) ? id : layout;
                    id = code == OpCodes.Ldc_I4 ? token
                        : code == OpCodes.Ldsfld && Resolve(() => method.Module.ResolveField(token, typeArguments, methodArguments)) is FieldInfo field && field.DeclaringType.Name == "Id" && field.FieldType == typeof(int) ? (int)field.GetValue(null)
                        : null;
                }
            }
            return (id, context) =>
            {
                var type = viewTypes.GetValueOrDefault(id);
                var constructor = type?.GetConstructor(new[] { typeof(Context) });
                return constructor != null ? (View)constructor.Invoke(new object[] { context })
                    : (View)type?.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) })?.Invoke(new object[] { context, null });
            };
        }

        private static T Resolve<T>(Func<T> resolve) where T : class
        {
            try
            {
                return resolve();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Note(string line)
        {
            lock (_gate)
            {
                _news.Add(line);
            }
            Touch();
        }

        private void Touch() => _lastChange = DateTime.UtcNow;

        /// <summary>Runs the device's work on the app's UI thread, as a phone hands it a tap, and waits there for the screen it returns.</summary>
        private string OnUiThread(Func<Task<string>> work)
        {
            var shown = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Application.SynchronizationContext.Post(async _ =>
            {
                try
                {
                    var message = await work();
                    shown.SetResult(message ?? (Quit ? "" : Screen()));
                }
                catch (Exception e)
                {
                    e = e is TargetInvocationException ? e.InnerException : e;
                    shown.SetResult($"Error: {e.GetType().Name}: {e.Message}\n" + Screen());
                }
            }, null);
            return shown.Task.GetAwaiter().GetResult();
        }

        /// <summary>The app's HTTP requests in flight (HttpClient's diagnostic events), as a phone's network indicator; one per process.</summary>
        private sealed class Network : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            private readonly HashSet<object> _inFlight = new HashSet<object>();

            public Network()
            {
                DiagnosticListener.AllListeners.Subscribe(this);
            }

            /// <summary>Told of each change: the device now running.</summary>
            public Action Changed { get; set; }

            public bool Busy
            {
                get
                {
                    lock (_inFlight)
                    {
                        return _inFlight.Count > 0;
                    }
                }
            }

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
                }
            }

            public void OnNext(KeyValuePair<string, object> pair)
            {
                var request = pair.Value?.GetType().GetProperty("Request")?.GetValue(pair.Value);
                lock (_inFlight)
                {
                    if (request != null && pair.Key.EndsWith(".Start"))
                    {
                        _inFlight.Add(request);
                    }
                    else if (request != null && pair.Key.EndsWith(".Stop"))
                    {
                        _inFlight.Remove(request);
                    }
                }
                Changed?.Invoke();
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }

        private sealed class Failed
        {
            public Failed(string message)
            {
                Message = message;
            }

            public string Message { get; }
        }
    }
}
