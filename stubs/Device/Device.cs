// Stand-in for the phone (no Android device here): plays the host's part, as Android does, and shows the screen on top.
// Only one Device per process: the Android and MvvmCross stand-ins keep process-wide state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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
using Android.Views;
using Android.Widget;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using TalbeTo.Core.ViewModels.Base;
using SupportFragmentActivity = Android.Support.V4.App.FragmentActivity;

namespace Device
{
    /// <summary>
    /// The phone: Boot starts the app from its launcher activity, Execute runs one line of the user
    /// (set, run, press, pick, back, push, open, screen, quit); both return the text shown.
    /// </summary>
    public sealed class Device
    {
        private const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(400);
        private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(20);

        private readonly object _gate = new object();
        private readonly List<string> _news = new List<string>();
        private readonly List<Snackbar> _snackbars = new List<Snackbar>();
        private readonly Dictionary<IMvxNavigateEventArgs, DateTime> _navigations = new Dictionary<IMvxNavigateEventArgs, DateTime>();
        private readonly HashSet<IMvxViewModel> _watched = new HashSet<IMvxViewModel>();
        private Type[] _appTypes;
        private Type _launcher;
        private FirebaseMessagingService _messaging;
        private Notification _notification;
        private ActivityRequest _request;
        private IMvxNavigationService _navigation;
        private DateTime _lastChange = DateTime.UtcNow;

        public Device()
        {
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
            DeviceHooks.TopActivityChanged += activity => Touch();
        }

        public bool Quit { get; private set; }

        /// <summary>Process start: the [Application] class, then the launcher activity with the deep link as the intent's data.</summary>
        public string Boot(string deepLink = null) => OnPool(async () =>
        {
            _appTypes = AppTypes();
            var application = _appTypes.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            _launcher = _appTypes.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            DeviceHooks.UnknownView = InflatedViews(_appTypes);
            DeviceHooks.StartApplication((Application)Activator.CreateInstance(application));
            DeviceHooks.Launch(_launcher, deepLink == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(deepLink)));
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
            foreach (var dialog in DeviceHooks.OpenDialogs)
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
        public string Execute(string line) => OnPool(async () =>
        {
            var words = (line ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.FirstOrDefault()?.ToLowerInvariant() ?? "";
            var rest = words.Length > 1 ? words[1].Trim() : "";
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
                case "back":
                    return await BackAsync();
                case "push":
                    return await PushAsync(rest);
                case "open":
                    return await OpenAsync();
                default:
                    return $"Unknown command '{verb}'. Commands: set <Property> <value>, run <Command> [arg], press <button>, pick <file>, back, push key=value..., open, screen, quit\n";
            }
        });

        private async Task<string> SetAsync(string rest)
        {
            var (name, value) = Split(rest);
            var found = Members(name).FirstOrDefault(m => m.Property.CanWrite && m.Property.SetMethod.IsPublic && !IsCommand(m.Property));
            if (found.Property == null)
            {
                return $"No property '{name}' to set on this screen.\n";
            }
            found.Property.SetValue(found.ViewModel, Argument(value == "\"\"" ? "" : value, found.Property.PropertyType));
            await SettleAsync(null);
            return null;
        }

        private async Task<string> RunAsync(string rest)
        {
            var (name, argText) = Split(rest);
            var command = Members(name).Where(m => IsCommand(m.Property)).Select(m => m.Property.GetValue(m.ViewModel) as ICommand)
                .FirstOrDefault(c => c != null && Offered(c));
            if (command == null)
            {
                return $"No command '{name}' on this screen.\n";
            }
            var parameterType = command.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxCommand<>))?.GetGenericArguments()[0];
            var parameter = argText == "" ? null : Argument(argText, parameterType);
            if (!command.CanExecute(parameter))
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
            await SettleAsync(work);
            return null;
        }

        private async Task<string> PressAsync(string rest)
        {
            var dialog = DeviceHooks.OpenDialogs.LastOrDefault();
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
            var dialog = DeviceHooks.OpenDialogs.LastOrDefault();
            if (_request != null)
            {
                _request.Answer(Result.Canceled, null);
                _request = null;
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

        /// <summary>A push message for the app's messaging service, found as Android finds it: its [Service] and intent filter.</summary>
        private async Task<string> PushAsync(string rest)
        {
            if (_messaging == null)
            {
                var type = _appTypes?.FirstOrDefault(t => t.GetCustomAttribute<ServiceAttribute>() != null
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions?.Contains(MessagingEvent) == true));
                if (type == null)
                {
                    return "The app has no messaging service.\n";
                }
                _messaging = (FirebaseMessagingService)Activator.CreateInstance(type, true);
                _messaging.OnCreate();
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

        /// <summary>Waits until the work is done (or waits for the user), nothing is loading and the screen has been quiet a moment.</summary>
        private async Task SettleAsync(Task work)
        {
            var started = DateTime.UtcNow;
            while (DateTime.UtcNow - started < MaxWait)
            {
                await Task.Delay(50);
                var waitingForUser = _request != null || DeviceHooks.OpenDialogs.Any(d => !(d is ProgressDialog));
                if ((work != null && !work.IsCompleted && !waitingForUser) || Loading() || DateTime.UtcNow - _lastChange < Quiet)
                {
                    continue;
                }
                if (work?.IsFaulted == true)
                {
                    Note("Error: " + work.Exception.GetBaseException().Message);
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
                navigation.AfterNavigate += (s, e) => { lock (_gate) { _navigations.Remove(e); } Touch(); };
            }
            lock (_gate)
            {
                if (_navigations.Values.Any(t => DateTime.UtcNow - t < MaxWait / 2))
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
                if ((viewModel as MvxViewModel)?.InitializeTask?.IsNotCompleted == true || Properties(viewModel).Any(p =>
                    (p.PropertyType == typeof(MvxNotifyTask) && (Value(p, viewModel) as MvxNotifyTask)?.IsNotCompleted == true)
                    || (Value(p, viewModel) as MvxAsyncCommandBase)?.IsRunning == true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The view models on screen: the top activity's, then its visible fragments' (a tabbed screen: the selected tab's).</summary>
        private List<(IMvxViewModel ViewModel, string Where)> ScreenViewModels()
        {
            var list = new List<(IMvxViewModel, string)>();
            var top = DeviceHooks.TopActivity;
            var main = (top as IMvxView)?.ViewModel;
            if (main != null)
            {
                list.Add((main, top.GetType().Name));
            }
            var tabs = main is LandingViewModel landing ? landing.TabViewModels.Values.Cast<IMvxViewModel>().ToList() : new List<IMvxViewModel>();
            var selected = main is LandingViewModel shown && shown.TabViewModels.TryGetValue(shown.SelectedTabIndex, out var tab) ? tab : null;
            foreach (var fragment in (top as SupportFragmentActivity)?.SupportFragmentManager.Fragments.ToList() ?? new List<Android.Support.V4.App.Fragment>())
            {
                var viewModel = (fragment as IMvxView)?.ViewModel;
                if (viewModel != null && fragment.IsVisible && (!tabs.Contains(viewModel) || viewModel == selected))
                {
                    list.Add((viewModel, fragment.GetType().Name + " in " + top.GetType().Name));
                }
            }
            return list;
        }

        private void Describe(IMvxViewModel viewModel, string where, StringBuilder text)
        {
            text.AppendLine($"== {viewModel.GetType().Name}  ({where})");
            foreach (var property in Properties(viewModel).Where(p => !IsCommand(p)))
            {
                var value = Value(property, viewModel);
                if (value is IEnumerable items && !(value is string))
                {
                    var list = items.Cast<object>().ToList();
                    text.AppendLine($"  {property.Name}: {list.Count} item(s)");
                    for (var i = 0; i < list.Count; i++)
                    {
                        text.AppendLine($"    {i + 1}. {Format(list[i], true)}");
                    }
                }
                else
                {
                    text.AppendLine($"  {property.Name} = {Format(value, true)}");
                }
            }
            var commands = Properties(viewModel).Where(IsCommand).Select(p => (p.Name, Command: Value(p, viewModel) as ICommand))
                .Where(c => c.Command != null && Offered(c.Command)).Select(c => c.Name + (SafeCanExecute(c.Command) ? "" : " (disabled)"));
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
                    .Select(p => Value(p, s.ViewModel)).OfType<IEnumerable>().Where(v => !(v is string)).Select(v => v.Cast<object>().ToList()));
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

        private static IEnumerable<(string Label, View View)> Buttons(Dialog dialog)
        {
            var buttons = (dialog as AlertDialog)?.Buttons.Select(b => (Label: b.Text ?? ((DialogButtonType)b.Id).ToString(), View: (View)b)).ToList();
            return buttons?.Count > 0 ? buttons : Views(dialog.Content).Where(v => v.HasOnClickListeners)
                .Select(v => (Label: (v as TextView)?.Text ?? v.GetType().Name + v.Id, View: v));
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

        private static bool SafeCanExecute(ICommand command)
        {
            try
            {
                return command.CanExecute(null);
            }
            catch
            {
                return false;
            }
        }

        private static string Format(object value, bool nested)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string text:
                    return "\"" + text + "\"";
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
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>) || !nested || value is IEnumerable)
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
        /// Stands in for layout inflation (no layout is written): a view looked up by id alone, FindViewById(id),
        /// is made of the type that the app's code casts that lookup to (read from the app's IL).
        /// </summary>
        private static Func<int, Context, View> InflatedViews(IEnumerable<Type> types)
        {
            var opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null))
                .ToDictionary(o => (ushort)o.Value);
            var viewTypes = new Dictionary<int, Type>();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (var method in types.SelectMany(t => t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all))))
            {
                var il = method.GetMethodBody()?.GetILAsByteArray() ?? Array.Empty<byte>();
                int? id = null, lookedUp = null;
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
                    var cast = lookedUp != null && (code == OpCodes.Castclass || code == OpCodes.Isinst) ? Resolve(() => method.Module.ResolveType(token)) : null;
                    if (cast != null && typeof(View).IsAssignableFrom(cast))
                    {
                        viewTypes.TryAdd(lookedUp.Value, cast);
                    }
                    lookedUp = (code == OpCodes.Call || code == OpCodes.Callvirt) && Resolve(() => method.Module.ResolveMethod(token)) is MethodInfo called
                        && called.Name == "FindViewById" && !called.IsGenericMethod && called.GetParameters().Length == 1 ? id : null;
                    id = code == OpCodes.Ldc_I4 ? token
                        : code == OpCodes.Ldsfld && Resolve(() => method.Module.ResolveField(token)) is FieldInfo field && field.DeclaringType.Name == "Id" && field.FieldType == typeof(int) ? (int)field.GetValue(null)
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

        /// <summary>Runs the device's work off the caller's thread (no UI context of a test), then returns the screen.</summary>
        private string OnPool(Func<Task<string>> work) => Task.Run(async () =>
        {
            try
            {
                var message = await work();
                return message ?? (Quit ? "" : Screen());
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException ? e.InnerException : e;
                return $"Error: {e.GetType().Name}: {e.Message}\n" + Screen();
            }
        }).GetAwaiter().GetResult();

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
