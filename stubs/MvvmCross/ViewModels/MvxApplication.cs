// Stand-in for MvvmCross core (not served here): the application object and the app start, which
// picks the first screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();

        Task Startup();

        IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request);
    }

    public class MvxApplication : IMvxApplication
    {
        readonly object _locatorLock = new object();
        IMvxViewModelLocator _defaultLocator;

        public virtual void Initialize()
        {
        }

        public virtual Task Startup()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The default locator is created on the first view model load, after Initialize.
        /// </summary>
        public IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request)
        {
            lock (_locatorLock)
            {
                return _defaultLocator ?? (_defaultLocator = CreateDefaultViewModelLocator());
            }
        }

        protected virtual IMvxViewModelLocator CreateDefaultViewModelLocator()
        {
            return new MvxDefaultViewModelLocator();
        }

        protected IEnumerable<Type> CreatableTypes()
        {
            return CreatableTypes(GetType().Assembly);
        }

        protected IEnumerable<Type> CreatableTypes(Assembly assembly)
        {
            return assembly.CreatableTypes();
        }

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
        {
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);

        Task StartAsync(object hint = null);

        bool IsStarted { get; }

        void ResetStart();
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        int _startHasCommenced;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }

        protected IMvxNavigationService NavigationService { get; }

        public bool IsStarted => _startHasCommenced != 0;

        /// <summary>
        /// Begins the start and returns: on the UI thread, its awaits go on there later, as it must not wait for them.
        /// </summary>
        public void Start(object hint = null)
        {
            StartAsync(hint).ContinueWith(t => Console.WriteLine($"(MvvmCross) the app start failed: {t.Exception.GetBaseException()}"),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Runs once until ResetStart; a null task from NavigateToFirstViewModel means nothing is shown.
        /// </summary>
        public virtual async Task StartAsync(object hint = null)
        {
            if (Interlocked.CompareExchange(ref _startHasCommenced, 1, 0) == 1)
            {
                return;
            }
            await Application.Startup();
            var navigation = NavigateToFirstViewModel(hint);
            if (navigation != null)
            {
                await navigation;
            }
        }

        public virtual void ResetStart()
        {
            _startHasCommenced = 0;
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }
}
