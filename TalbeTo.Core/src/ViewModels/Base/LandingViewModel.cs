/*
 * Hosts the main tabbed screen. It creates one child view model per tab, tracks which tab is
 * shown, and passes that tab's title, right-hand nav action, image and badge through to the view.
 * RenderViewModelsCommand navigates to every tab type at once. An AfterNavigate handler stores
 * each created child by its position in TabViewModelTypes. Tab selection can come from
 * SelectLandingTabMessage, from a deep link in the navigation bundle, or from a deep link saved
 * before login. Alerts carried by deep links are shown at once on iOS; on Android they are held
 * until the view next appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Utils;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using System.Linq.Expressions;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CyveVia.Core.Constants;
using System.Net.Http.Headers;
using MvvmCross;
using CyveVia.Core.Resources;

namespace TalbeTo.Core.ViewModels.Base
{
    public class LandingViewModel : BaseSideMenuViewModel
    {
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _token;

        public static DeepLink DeepLinkInfo = new DeepLink("landing");

        /// <summary>
        /// Order defines tab indices: Home 0, Customers 1, Tasks 2, Invoices 3, Chat 4. IndexOf
        /// returns -1 for a type not in this list.
        /// </summary>
        public static List<Type> TabViewModelTypes { get; } = new List<Type>
        {
            typeof(HomeViewModel),
            typeof(TalbeTo.Core.ViewModels.Customers.CustomersViewModel),
            typeof(TasksViewModel),
            typeof(InvoicesViewModel),            
            typeof(ChatViewModel),
        };

        /// <summary>
        /// Filled by the AfterNavigate handler in RenderViewModels and keyed by tab index, so it is
        /// empty until the tabs have been created.
        /// </summary>
        public Dictionary<int, INavigationBarViewModel> TabViewModels { get; } = new Dictionary<int, INavigationBarViewModel>();

        private int _selectedTabIndex = 0;

        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                // Setting the same index does nothing, so no change events fire.
                if (_selectedTabIndex == value) return;

                _selectedTabIndex = value;
                // Every tab-dependent property is computed from the displayed child, so each one
                // must be raised again when the index changes.
                RaisePropertyChanged(() => SelectedTabIndex);
                RaisePropertyChanged(() => TabTitle);
                RaisePropertyChanged(() => NavBarRightText);
                RaisePropertyChanged(() => NavBarRightActionCommand);
                RaisePropertyChanged(() => ImageFileName);
                RaisePropertyChanged(() => BadgeCounter);
            }
        }

        // Load the other View Models
        public IMvxAsyncCommand RenderViewModelsCommand { get; private set; }
        
        // Refresh the CustomerList
        public IMvxCommand RefreshCustomerListCommand { get; private set; }

        public bool HasLaunched { get; private set; }

        public string TabTitle
        {
            get => GetDisplayedChildViewModel()?.TabTitle ;

            // The value always comes from the displayed child; the setter exists only so bindings
            // can write, and it discards the value.
            set
            {

            }
        }

        public string NavBarRightText
        {
            get => GetDisplayedChildViewModel()?.NavBarRightText;
            set
            {

            }
        }

        public IMvxAsyncCommand NavBarRightActionCommand
        {
            get => GetDisplayedChildViewModel()?.NavBarRightActionCommand;
            set
            {

            }
        }

        public IMvxViewModel ParentViewModel { get; set; }

        public IMvxCommand CloseNavigationDrawerCommand { get; }

        private bool _performCloseNavigationDrawer;

        private List<ITransformation> _circleTransform = new List<ITransformation>
        {
            new CircleTransformation()
        };


        public LandingViewModel(
            IMvxMessenger messenger,
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService) : base(navigationService, cacheService, dialogService)
        {
            _messenger = messenger;
            RenderViewModelsCommand = new MvxAsyncCommand(RenderViewModels);
            CloseNavigationDrawerCommand = new MvxCommand(CloseNavigationDrawer);
            RefreshCustomerListCommand = new MvxCommand(DoRefreshCustomerList);
            // MvvmCross subscriptions are weak by default, so the token is kept in a field to keep
            // the subscription alive as long as this view model.
            _token = _messenger.Subscribe<SelectLandingTabMessage>(DoSelectTab);
            // Stays busy until RenderViewModels has created every tab.
            IsBusy = true;
        }

        private void DoSelectTab(SelectLandingTabMessage message)
        {
            // A message type that is not in TabViewModelTypes yields index -1.
            SelectedTabIndex = TabViewModelTypes.IndexOf(message.SelectedTabType);
        }

        private void DoRefreshCustomerList()
        {
            _messenger.Publish(new TalbeTo.Core.Messages.RefreshCustomerListMessage(this));
        }

        /// <summary>
        /// Returns null before any tab is stored. After that, the dictionary indexer throws
        /// KeyNotFoundException if SelectedTabIndex has no stored entry, so the index must stay
        /// within the created tabs.
        /// </summary>
        private INavigationBarViewModel GetDisplayedChildViewModel()
        {
            if (TabViewModels.Count == 0)
            {
                return null;
            }

            return TabViewModels[SelectedTabIndex];
        }

        public bool PerformCloseNavigationDrawer
        {
            get => _performCloseNavigationDrawer;
            set
            {
                _performCloseNavigationDrawer = value;
                RaisePropertyChanged(() => PerformCloseNavigationDrawer);
            }
        }

        public List<ITransformation> CircleTransform
        {
            get => _circleTransform;
            set
            {
                _circleTransform = value;
                RaisePropertyChanged(() => CircleTransform);
            }
        }

        public string ImageFileName => GetDisplayedChildViewModel()?.ImageFileName;

        public string BadgeCounter => GetDisplayedChildViewModel()?.BadgeCounter;

        private void CloseNavigationDrawer()
        {
            PerformCloseNavigationDrawer = true;
        }

        private async Task RenderViewModels()
        {
            HasLaunched = true;

            // Save the Child View Model as it is created
            NavigationService.AfterNavigate += (sender, e) =>
            {
                var type = e.ViewModel.GetType();
                var index = TabViewModelTypes.IndexOf(type);
                if (index >= 0)
                {
                    var viewModel = e.ViewModel as INavigationBarViewModel;
                    // Gives the child a back reference so it can reach the landing screen.
                    viewModel.ParentViewModel = this;
                    TabViewModels[index] = viewModel;
                }
            };

            // Initialize Tabs
            var tasks = new List<Task>();
            foreach (var viewModelType in TabViewModelTypes)
            {
                // All tab navigations start before any is awaited, so the tabs are created
                // concurrently.
                var navBarViewModel = NavigationService.Navigate(viewModelType);
                tasks.Add(navBarViewModel);
            }


            await Task.WhenAll(tasks.ToArray());
            // Tabs now exist, so the pass-through properties are raised again for the view to pick
            // up the selected child's values.
            RaisePropertyChanged(() => TabTitle);
            RaisePropertyChanged(() => NavBarRightText);
            RaisePropertyChanged(() => NavBarRightActionCommand);
            RaisePropertyChanged(() => ImageFileName);
            RaisePropertyChanged(() => BadgeCounter);
            // A deep link saved before login is applied only after the tabs exist.
            SelectTabFromDeepLinkIfRequired();

            IsBusy = false;
        }


        protected override void InitFromBundle(IMvxBundle bundle)
        {
            Logs.Write("deeplink -- InitFromBundle");
            base.InitFromBundle(bundle);
            var json = "";
            // TryGetValue leaves json null when the "data" key is missing, and
            // SelectTabFromDeepLink ignores null.
            bundle.Data.TryGetValue("data", out json);
            SelectTabFromDeepLink(json);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            var json = "";
            state.Data.TryGetValue("data", out json);
            SelectTabFromDeepLink(json);
        }

        /// <summary>
        /// Consumes the deep link stored before login once: the setting is cleared before it is
        /// applied, so it is never replayed. A link to another screen also opens that screen.
        /// </summary>
        public void SelectTabFromDeepLinkIfRequired()
        {
            var deeplink = SharedAppSettings.DeepLinkPostLogin;
            if (!string.IsNullOrEmpty(deeplink))
            {
                SharedAppSettings.DeepLinkPostLogin = "";
                // The link's query parameters are turned into the same JSON shape the bundle uses,
                // so one parser handles both sources.
                SelectTabFromDeepLink(DeepLinkRoutingFacade.FormatQueryParamsAsJson(deeplink));
                // A link to another screen (e.g. taskdetail) opens that screen over the landing.
                var linkedType = new DeepLinkRoutingFacade().ResolveModelView(new Uri(deeplink));
                // A null type means the link could not be resolved, and a landing link only
                // selects a tab, so only other screens are navigated to.
                if (linkedType != null && linkedType != typeof(LandingViewModel))
                {
                    NavigationService.Navigate(deeplink);
                }
            }
        }

        /// <summary>
        /// Expects a JSON object of string pairs. "tabselected" with exactly "chat" selects index 4
        /// and "invoices" selects index 3, and any other value does nothing. Only when
        /// "tabselected" is missing or empty is the "alert" value passed on. Malformed JSON or any
        /// other exception is swallowed, leaving the selection unchanged.
        /// </summary>
        private void SelectTabFromDeepLink(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                    string tabselected = null;
                    dic.TryGetValue("tabselected", out tabselected);
                    if (!string.IsNullOrEmpty(tabselected))
                    {
                        if ("chat" == tabselected)
                        {
                            SelectedTabIndex = TabViewModelTypes.IndexOf(typeof(ChatViewModel));
                        }
                        else if("invoices" ==  tabselected)
                        {
                            SelectedTabIndex = TabViewModelTypes.IndexOf(typeof(InvoicesViewModel));
                        }
                    }
                    else
                    {
                        string alert = null;
                        dic.TryGetValue("alert", out alert);
                        DisplayAlertFromDeepLink(alert);
                    }

                } catch (Exception)
                {
                    //eat it
                }
               

            }

        }

        /// <summary>
        /// Static, so an alert saved by one instance is shown by whichever instance appears next.
        /// </summary>
        private static String androidAlert;

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The pending alert is shown only on Android and then cleared; on any other platform
            // it is simply discarded.
            if (!string.IsNullOrEmpty(androidAlert))
            {
                if (SharedAppSettings.Platform == ViewConstants.Android)
                {
                    var alert = androidAlert;
                    androidAlert = null;
                    _dialogService.Alert("ElsaRia Notification", alert, "OK");
                }
                androidAlert = null;
            }
        }

        void DisplayAlertFromDeepLink(String alert)
        {
            if (!string.IsNullOrEmpty(alert))
            {
                // On iOS the alert is shown straight away; on every other platform it is saved for
                // the next ViewAppeared.
                if (SharedAppSettings.Platform == ViewConstants.IOS)
                {
                    _dialogService.Alert("ElsaRia Notification", alert, "OK");
                }
                else
                {
                    androidAlert = alert;
                }
            }
        }

        /// <summary>
        /// BadgeCounter is computed from the displayed child, so callers use this to force a rebind
        /// after a child's count changes.
        /// </summary>
        public void RefreshBadge()
        {
            RaisePropertyChanged(() => BadgeCounter);
        }

    }
}
