// Stand-in for MvvmCross core (not served here): a working navigation service. It loads the view
// model through the loader, hands an instance request to the presenter, waits for Initialize, and
// completes a result navigation when the view model is closed (a plain Close gives the default value).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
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
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        readonly IMvxViewPresenter _viewPresenter;
        readonly ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>> _results = new ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>>();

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
        /// The registered IMvxNavigationFacade turns the URL into a request; without a facade, or
        /// when it names no view model, nothing is shown.
        /// </summary>
        public async Task Navigate(string path, IMvxBundle presentationBundle = null)
        {
            if (!Mvx.IoCProvider.TryResolve<IMvxNavigationFacade>(out var facade))
            {
                return;
            }
            var request = await facade.BuildViewModelRequest(path, new Dictionary<string, string>());
            if (request?.ViewModelType == null)
            {
                return;
            }
            request.PresentationValues = request.PresentationValues ?? presentationBundle?.Data;
            await ShowAsync(request, args => ViewModelLoader.LoadViewModel(request, null, args), null);
        }

        public Task<bool> CanNavigate(string path)
        {
            return Task.FromResult(Mvx.IoCProvider.CanResolve<IMvxNavigationFacade>());
        }

        public virtual async Task<bool> Close(IMvxViewModel viewModel)
        {
            var args = new MvxNavigateEventArgs(viewModel);
            BeforeClose?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }
            var closed = await ViewPresenter.Close(viewModel);
            if (closed && _results.TryGetValue(viewModel, out var resultSource))
            {
                _results.Remove(viewModel);
                resultSource.TrySetResult(null);
            }
            AfterClose?.Invoke(this, args);
            return closed;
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
            await ViewPresenter.Show(new MvxViewModelInstanceRequest(viewModel)
            {
                ParameterValues = request.ParameterValues,
                PresentationValues = request.PresentationValues
            });
            if (viewModel.InitializeTask?.Task != null)
            {
                await viewModel.InitializeTask.Task;
            }
            AfterNavigate?.Invoke(this, args);
        }
    }
}
