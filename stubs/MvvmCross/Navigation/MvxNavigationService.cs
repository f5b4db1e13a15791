// Stand-in for MvvmCross core (not served here): a working navigation service. It loads the view
// model through the loader, hands an instance request to the presenter, waits for Initialize, and
// completes a result navigation when the view model is closed (a plain Close, or a view that ends without it, gives
// the default value).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationFacade
    {
        Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters);
    }

    public interface IMvxNavigationService
    {
        event EventHandler<IMvxNavigateEventArgs> BeforeNavigate;
        event EventHandler<IMvxNavigateEventArgs> AfterNavigate;
        event EventHandler<IMvxNavigateEventArgs> BeforeClose;
        event EventHandler<IMvxNavigateEventArgs> AfterClose;

        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModelResult<TResult>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null);
        Task Navigate(string path, IMvxBundle presentationBundle = null);
        Task<bool> CanNavigate(string path);
        void LoadRoutes(IEnumerable<Assembly> assemblies);
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        readonly IMvxViewPresenter _viewPresenter;
        readonly ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>> _results = new ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>>();
        readonly List<(Regex Regex, Type Type)> _routes = new List<(Regex, Type)>();
        static readonly object ShowLock = new object();
        static int _presenterShows;
        static List<Action> _whenShown = new List<Action>();

        /// <summary>
        /// A null presenter is resolved from the container (IMvxViewPresenter) when first needed.
        /// </summary>
        public MvxNavigationService(IMvxViewPresenter viewPresenter, IMvxViewModelLoader viewModelLoader)
        {
            _viewPresenter = viewPresenter;
            ViewModelLoader = viewModelLoader;
        }

        public event EventHandler<IMvxNavigateEventArgs> BeforeNavigate;
        public event EventHandler<IMvxNavigateEventArgs> AfterNavigate;
        public event EventHandler<IMvxNavigateEventArgs> BeforeClose;
        public event EventHandler<IMvxNavigateEventArgs> AfterClose;

        protected IMvxViewModelLoader ViewModelLoader { get; }

        protected IMvxViewPresenter ViewPresenter => _viewPresenter ?? Mvx.IoCProvider.Resolve<IMvxViewPresenter>();

        public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            return Navigate(typeof(TViewModel), presentationBundle);
        }

        public Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null)
        {
            var request = new MvxViewModelRequest(viewModelType, null, presentationBundle);
            return ShowAsync(request, args => ViewModelLoader.LoadViewModel(request, null, args), null);
        }

        public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return ShowAsync(request, args => ViewModelLoader.LoadViewModel(request, param, null, args), null);
        }

        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModelResult<TResult>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return NavigateForResultAsync<TResult>(request, args => ViewModelLoader.LoadViewModel(request, null, args));
        }

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return NavigateForResultAsync<TResult>(request, args => ViewModelLoader.LoadViewModel(request, param, null, args));
        }

        /// <summary>
        /// The routes: every [assembly: MvxNavigation(type, regex)] of the view-model assemblies.
        /// </summary>
        public void LoadRoutes(IEnumerable<Assembly> assemblies)
        {
            foreach (var route in assemblies.SelectMany(a => a.GetCustomAttributes<MvxNavigationAttribute>()))
            {
                _routes.Add((new Regex(route.UriRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline), route.ViewModelOrFacade));
            }
        }

        /// <summary>
        /// The first route whose regex matches the URL names the view model, its named groups the
        /// parameters; a facade route asks the facade. No route, a facade's null or empty request,
        /// or a facade's failure: nothing is shown.
        /// </summary>
        public async Task Navigate(string path, IMvxBundle presentationBundle = null)
        {
            var (regex, type) = _routes.FirstOrDefault(r => r.Regex.IsMatch(path ?? ""));
            if (type == null)
            {
                return;
            }
            var match = regex.Match(path);
            var parameters = regex.GetGroupNames().Where(n => !int.TryParse(n, out _)).ToDictionary(n => n, n => match.Groups[n].Value);
            var request = new MvxViewModelRequest(type, new MvxBundle(parameters), null);
            if (typeof(IMvxNavigationFacade).IsAssignableFrom(type))
            {
                try
                {
                    request = await ((IMvxNavigationFacade)Mvx.IoCProvider.IoCConstruct(type)).BuildViewModelRequest(path, parameters);
                }
                catch (Exception)
                {
                    return;
                }
            }
            if (request?.ViewModelType == null)
            {
                return;
            }
            request.PresentationValues = request.PresentationValues ?? presentationBundle?.Data;
            await ShowAsync(request, args => ViewModelLoader.LoadViewModel(request, null, args), null);
        }

        public Task<bool> CanNavigate(string path)
        {
            return Task.FromResult(_routes.Any(r => r.Regex.IsMatch(path ?? "")));
        }

        public virtual async Task<bool> Close(IMvxViewModel viewModel)
        {
            var args = new MvxNavigateEventArgs(viewModel);
            BeforeClose?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }
            _results.TryGetValue(viewModel, out var resultSource);
            _results.Remove(viewModel);
            var closed = await ViewPresenter.Close(viewModel);
            if (closed)
            {
                resultSource?.TrySetResult(null);
            }
            else if (resultSource != null)
            {
                _results.AddOrUpdate(viewModel, resultSource);
            }
            AfterClose?.Invoke(this, args);
            return closed;
        }

        /// <summary>
        /// For a platform presenter: runs the action at once, or, when a navigation asks for it inside another navigation's
        /// presenter Show, once the outermost Show has returned (as a phone creates an activity started from another's
        /// creation after the caller's code).
        /// </summary>
        public static void WhenShown(Action action)
        {
            lock (ShowLock)
            {
                if (_presenterShows > 1)
                {
                    _whenShown.Add(action);
                    return;
                }
            }
            action();
        }

        /// <summary>A result screen that went without Close (back, an intent that cleared it): its caller gets the default value.</summary>
        internal void Ended(IMvxViewModel viewModel)
        {
            if (_results.TryGetValue(viewModel, out var resultSource))
            {
                _results.Remove(viewModel);
                resultSource.TrySetResult(null);
            }
        }

        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            _results.TryGetValue(viewModel, out var resultSource);
            _results.Remove(viewModel);
            var closed = await Close(viewModel);
            if (!closed && resultSource != null)
            {
                _results.AddOrUpdate(viewModel, resultSource);
            }
            else
            {
                resultSource?.TrySetResult(result);
            }
            return closed;
        }

        async Task<TResult> NavigateForResultAsync<TResult>(MvxViewModelRequest request, Func<IMvxNavigateEventArgs, IMvxViewModel> load)
        {
            var resultSource = new TaskCompletionSource<object>();
            await ShowAsync(request, load, resultSource);
            var result = await resultSource.Task;
            return result is TResult typed ? typed : default;
        }

        async Task ShowAsync(MvxViewModelRequest request, Func<IMvxNavigateEventArgs, IMvxViewModel> load, TaskCompletionSource<object> resultSource)
        {
            var args = new MvxNavigateEventArgs(null);
            var viewModel = load(args);
            args.ViewModel = viewModel;
            BeforeNavigate?.Invoke(this, args);
            if (args.Cancel)
            {
                resultSource?.TrySetResult(null);
                return;
            }
            if (resultSource != null)
            {
                _results.AddOrUpdate(viewModel, resultSource);
            }
            lock (ShowLock)
            {
                _presenterShows++;
            }
            try
            {
                await ViewPresenter.Show(new MvxViewModelInstanceRequest(viewModel)
                {
                    ParameterValues = request.ParameterValues,
                    PresentationValues = request.PresentationValues
                });
            }
            finally
            {
                List<Action> due = null;
                lock (ShowLock)
                {
                    if (--_presenterShows == 0)
                    {
                        due = _whenShown;
                        _whenShown = new List<Action>();
                    }
                }
                due?.ForEach(action => action());
            }
            if (viewModel.InitializeTask?.Task != null)
            {
                await viewModel.InitializeTask.Task;
            }
            AfterNavigate?.Invoke(this, args);
        }
    }
}
