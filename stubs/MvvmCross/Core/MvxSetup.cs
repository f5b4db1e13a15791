// Stand-in for MvvmCross core (not served here): the start-up sequence a platform setup runs.
// Initialize: InitializeFirstChance, CreateViewPresenter, CreateApp, the loader and navigation
// service (with the URL routes of the view-model assemblies), App.Initialize, the views
// container, InitializeViewLookup, InitializeLastChance. The platform then starts the app
// through the registered IMvxAppStart.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        public IMvxApplication App { get; private set; }

        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }
            IsInitialized = true;
            InitializeFirstChance();
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter());
            App = CreateApp();
            Mvx.IoCProvider.RegisterSingleton(App);
            var loader = new MvxViewModelLoader(App);
            Mvx.IoCProvider.RegisterSingleton<IMvxViewModelLoader>(loader);
            var navigation = CreateNavigationService(loader);
            navigation.LoadRoutes(GetViewModelAssemblies());
            Mvx.IoCProvider.RegisterSingleton(navigation);
            App.Initialize();
            Mvx.IoCProvider.RegisterSingleton(CreateViewsContainer());
            InitializeViewLookup();
            InitializeLastChance();
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected abstract IMvxViewPresenter CreateViewPresenter();

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxNavigationService CreateNavigationService(IMvxViewModelLoader loader)
        {
            return new MvxNavigationService(null, loader);
        }

        protected virtual IMvxViewsContainer CreateViewsContainer()
        {
            return new MvxViewsContainer();
        }

        public virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        public virtual IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new[] { App.GetType().Assembly };
        }

        /// <summary>
        /// Pairs each IMvxView of the view assemblies with the concrete view model type of its
        /// most derived ViewModel property.
        /// </summary>
        protected virtual void InitializeViewLookup()
        {
            var container = Mvx.IoCProvider.Resolve<IMvxViewsContainer>();
            var viewTypes = GetViewAssemblies().Distinct().SelectMany(a => a.CreatableTypes()).Where(t => typeof(IMvxView).IsAssignableFrom(t));
            foreach (var viewType in viewTypes)
            {
                for (var type = viewType; type != null; type = type.BaseType)
                {
                    var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    var viewModelType = property?.PropertyType;
                    if (viewModelType != null && typeof(IMvxViewModel).IsAssignableFrom(viewModelType) && viewModelType.IsClass && !viewModelType.IsAbstract)
                    {
                        container.Add(viewModelType, viewType);
                        break;
                    }
                }
            }
        }

        protected virtual void InitializeLastChance()
        {
        }
    }

    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp()
        {
            return Mvx.IoCProvider.IoCConstruct<TApplication>();
        }
    }
}
