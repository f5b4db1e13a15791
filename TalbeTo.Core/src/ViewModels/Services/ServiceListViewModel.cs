using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Services
{
    public class ServiceListViewModel : BaseSideMenuViewModel, Pager, INavigationBarViewModel, IMvxViewModel, INavigateBackViewModel
    {
        private readonly IMemoryCacheService _cacheService;
        private readonly IDialogService _dialogService;
        private readonly IProfessionalService _proService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IInvoiceService _invoiceService;
        private string _searchQuery;
        protected bool _refresh;
        private bool _performCloseNavigationDrawer;
        //views
        public string TabTitle => "List of Services";
        //view commands
        public IMvxAsyncCommand NavigateBackCommand { get; set; }
        //navigation
        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }

        public IMvxAsyncCommand<HkService> ViewServiceCommand { get; set; }

        public string ImageFileName => null;
        public string BadgeCounter => null;
        public MvxColor NavBarRightTextColor => ViewConstants.ColorCarnation;
        public string NavBarRightText { get; set; } = "Add New";
        private List<ITransformation> _circleTransform = new List<ITransformation>
        {
            new CircleTransformation(),
        };
        private List<HkService> FullList = new List<HkService>();
        private MvxObservableCollection<HkService> _services = new MvxObservableCollection<HkService>();

        public ServiceListViewModel(
            IInvoiceService invoiceService,
            IProfessionalService proService,
            IMvxNavigationService navigationService, 
            IMemoryCacheService cacheService,
            IDialogService dialogService) : base(
            navigationService, cacheService, dialogService)
        {
            _cacheService = cacheService;
            _dialogService = dialogService;
            _proService = proService;
            _navigationService = navigationService;
            _invoiceService = invoiceService;

            NavigateBackCommand = new MvxAsyncCommand(async () =>
            {
                await _navigationService.Close(this);
            });
            NavBarRightActionCommand = new MvxAsyncCommand(DoAddService);
            ViewServiceCommand = new MvxAsyncCommand<HkService>(DoViewService);
            // Page size 9999 is large enough that the whole list arrives as one page; filtering is
            // done locally over FullList.
            EnablePaging(this, 9999);
            // Fire-and-forget: the constructor returns before the list is loaded, and a failed
            // load leaves both lists empty.
            LoadProServicesFromServer();
        }

        private async void RefreshService()
        {
            LoadProServicesFromServer();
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

        /// <summary>
        /// Sends the tapped service wrapped in an invoice so the maintain screen opens in view
        /// mode, then reloads because the service may have been edited or deleted there.
        /// </summary>
        private async Task DoViewService(HkService service)
        {
            IsNavigating = true;
            HkInvoice invoice = new HkInvoice()
            {
                ProService = service
            };
            await _navigationService.Navigate<ServiceMaintainViewModel, HkInvoice, HkInvoice>(invoice);
            RefreshService();
        }

        private async Task DoAddService()
        {
            IsNavigating = true;
            // Opens the maintain screen with no parameter, so it starts in create mode; a null
            // result means the user closed it without saving.
            HkInvoice emptyInvoice = await _navigationService.Navigate<ServiceMaintainViewModel, HkInvoice>();
            if (emptyInvoice == null) return;
            // Only reset after a save; on a cancelled create IsNavigating stays true.
            IsNavigating = false;
            RefreshService();
            // Filters the list to the new service's description, and this filter is reapplied once
            // the reload finishes.
            SearchQuery = emptyInvoice.ProService.Description;
        }

        /// <summary>
        /// Setting this rebuilds Services from FullList; an empty or null query shows the full
        /// list.
        /// </summary>
        public string SearchQuery {
            get => _searchQuery;
            set
            {
                SetProperty(ref _searchQuery, value);
                if (!string.IsNullOrEmpty(SearchQuery))
                {
                    // Case-insensitive substring match on Description only; a service with a null
                    // Description throws here.
                    var result = FullList.Where(r => r.Description.ToLower().Contains(SearchQuery.ToLower())).ToList();
                    UpdateServices(result);
                }
                else
                {
                    Services.Clear();
                    Services.AddRange(FullList);
                }
                RaisePropertyChanged(() => SearchQuery);
            }
        }

        private void UpdateServices(List<HkService> filteredServices)
        {
            Services.Clear();
            Services.AddRange(filteredServices);
        }

        public bool Refresh {
            get => _refresh;
            set {
                SetProperty(ref _refresh, value);
                RaisePropertyChanged(() => Refresh);
            }
        }

        public MvxObservableCollection<HkService> Services {
            get => _services;
            set {
                _services = value;
                RaisePropertyChanged(() => Services);
            }
        }

        /// <summary>
        /// Replaces both FullList and Services with the server's list, which includes the stock
        /// services, then reapplies any active search.
        /// </summary>
        private async Task LoadProServicesFromServer()
        {
            try
            {
                // The professional id comes from the memory cache, so it must already be cached
                // before this screen loads.
                string proId = _cacheService.Get<string>(LanlaRia.Core.Services.Interfaces.Keys.ProId);
                DefaultResponseData<List<ProService>> results = await _invoiceService.GetProServicesWithPrecannedServices(proId);
                List<HkService> proServiceList = new List<HkService>();

                // Throws if results.Message is null; the catch below then leaves the previous list
                // in place.
                foreach (ProService result in results.Message)
                {
                    proServiceList.Add(new HkService(result));
                }

                // FullList is the unfiltered source for searching; Services is what the view binds
                // to and may hold a filtered subset.
                Services.Clear();
                FullList.Clear();
                Services.AddRange(proServiceList);
                FullList.AddRange(proServiceList);

                if (!string.IsNullOrEmpty(SearchQuery))
                {
                    // Self-assignment on purpose: the setter reruns the filter against the freshly
                    // loaded FullList.
                    SearchQuery = SearchQuery;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public bool PerformCloseNavigationDrawer {
            get => _performCloseNavigationDrawer;
            set {
                _performCloseNavigationDrawer = value;
                RaisePropertyChanged(() => PerformCloseNavigationDrawer);
            }
        }

        private void CloseNavigationDrawer()
        {
            PerformCloseNavigationDrawer = true;
        }

        /// <summary>
        /// The pager calls this for both refresh and next page; every call reloads everything.
        /// </summary>
        public Task GetLoadMethod()
        {
            return LoadProServicesFromServer();
        }
       
        public MvxNotifyTask RefreshNotifier { get; private set; }
        public MvxNotifyTask NextPageNotifier { get; private set; }
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(() => RefreshNotifier);
            return RefreshNotifier;
        }

        public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
        {
            NextPageNotifier = task;
            RaisePropertyChanged(() => NextPageNotifier);
            return NextPageNotifier;
        }
    }
}
