/*
 * Keeps a searchable customer list, split into sections by first letter, for MvvmCross screens.
 * Messenger notifications and Init call LoadCustomersFromServerAsync. It maps the customers held
 * by the customer event service into CustomerViewModel rows, groups them through UpdateCustomers
 * and keeps that grouping as the unfiltered copy. SearchQuery filters that copy by name and
 * regroups it, or restores it when the query is cleared. TempSearch holds a pending search, set
 * after a customer is created, which the next load applies and then clears.
 */
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using CyveVia.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static Xamarin.Essentials.Permissions;
using TalbeTo.Core.Services.Interfaces;
using FFImageLoading.Transformations;
using FFImageLoading.Work;

namespace TalbeTo.Core.ViewModels.Customers
{
    /// <summary>
    /// Subclasses choose the navigation parameter and result types, and Prepare ignores the
    /// parameter.
    /// </summary>
    public abstract class CustomerListViewModel<TParameter, TResult> : BaseViewModel<TParameter, TResult>
        where TParameter : class
        where TResult : class
    {
        private readonly IDialogService _dialogService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ICustomerService _customerService;
        private readonly MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;
        private readonly IMemoryCacheService _cacheService;
        private readonly ICustomerEventHandlerService _customerEventsService;
        private string _searchQuery;
        /// <summary>
        /// Grouped rows now shown, keyed by section letter or "#"; every UpdateCustomers call
        /// replaces it.
        /// </summary>
        private Dictionary<string, List<CustomerViewModel>> customers;
        /// <summary>
        /// Unfiltered grouping from the last successful load; SearchQuery filters from this and
        /// restores it when the query is emptied.
        /// </summary>
        private Dictionary<string, List<CustomerViewModel>> fullList;
        /// <summary>
        /// Section offsets that match fullList, restored with it when the search is cleared.
        /// </summary>
        private Dictionary<string, int> fullSectionHeaders;
        /// <summary>
        /// Maps each section key to the flat index of that section's first row.
        /// </summary>
        private Dictionary<string, int> _sectionHeaders;
        protected bool _refresh;

        public IMvxCommand AddNewCustomerCommand { get; }

        public string TabTitle { get => Resources.UiStrings.customers; }

        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }

        public string NavBarRightText { get; set; } = "Add New";

        protected bool _dontDisplayChat;
        public CustomerListViewModel(
            IDialogService dialogService, 
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            ICustomerService customerService,
            IMvxMessenger messenger,
            ICustomerEventHandlerService customerEventsService)
        {
            _dialogService = dialogService;
            _customerService = customerService;
            _navigationService = navigationService;
            _messenger = messenger;
            _customerEventsService = customerEventsService;
            _cacheService = cacheService;
            // MvvmCross drops a subscription once its token is collected, so the token is kept in
            // a field for the life of the view model.
            _token = _messenger.Subscribe<RefreshCustomerListMessage>(RefreshCustomerList);

            customers = new Dictionary<string, List<CustomerViewModel>>();
            fullList = new Dictionary<string, List<CustomerViewModel>>();

            NavBarRightActionCommand = new MvxAsyncCommand(DoAddNewCustomer);

            RegisterCustomersListUpdateNotificationListener();
        }
        /// <summary>
        /// Opens the create/edit screen. If it returns an invoice with a customer, that customer's
        /// first name goes into TempSearch so the next load filters the list to it.
        /// </summary>
        protected async Task DoAddNewCustomer()
        {
            var results = await _navigationService.Navigate<CustomerCreateEditViewModel, HkInvoice>();
            if (results?.ProCustomer != null)
            {
                TempSearch = results.ProCustomer.FirstName;
            }
        }


        /// <summary>
        /// Starts a service reload, then at once rebuilds the rows from what the service already
        /// holds. Neither call is awaited, so the rebuild may run before the reload finishes.
        /// </summary>
        void RefreshCustomerList(RefreshCustomerListMessage message)
        {
            RefreshCustomers();

            LoadCustomersFromServerAsync();
        }


        protected string _tempSearch = string.Empty;
        public string TempSearch
        {
            get => _tempSearch;
            set
            {
                // Runs before the new value is stored, so GetLoadMethod still sees the previous
                // TempSearch. When that was empty, the service reload starts even though a search
                // term is being set.
                RefreshCustomers();
                SetProperty(ref _tempSearch, value);
                RaisePropertyChanged(() => TempSearch);
            }
        }
        public string SearchQuery
        {
            get
            {
                return _searchQuery;
            }
            set
            {
                SetProperty(ref _searchQuery, value);

                // Case-insensitive substring match, using ToLower on both sides, over every
                // customer in fullList. For example, the query "an" matches "Anna Lee" and "Dan
                // Roe".
                if (!string.IsNullOrEmpty(SearchQuery))
                {
                    var allCustomers = fullList
                                      .SelectMany(x => x.Value)
                                      .ToList();

                    var dbFilter = allCustomers.Where(r => r.Name.ToLower().Contains(SearchQuery.ToLower())).ToList();
                    UpdateCustomers(dbFilter);
                }
                else
                {
                    // Clearing the query puts back the stored grouping and offsets without sorting
                    // again.
                    Customers = fullList;
                    SectionHeaders = fullSectionHeaders;
                }

                RaisePropertyChanged(() => SearchQuery);
                
            }
        }

        public MvxNotifyTask RefreshNotifier { get; private set; }

        /// <summary>
        /// Stores the task so bindings can follow the refresh, and returns the same task to the
        /// caller.
        /// </summary>
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(() => RefreshNotifier);
            return RefreshNotifier;
        }

        private async void RefreshCustomers()
        {
            GetLoadMethod();
        }
        /// <summary>
        /// Starts the service load only while no search is pending. The returned task is already
        /// complete and does not track that load.
        /// </summary>
        public Task GetLoadMethod()
        {
            if (TempSearch == string.Empty)
                _customerEventsService.LoadCustomersAsync();
            
            return Task.Delay(0);
        }

        public async Task LoadCustomersFromServerAsync()
        {
            try
            {
                // An empty or null result leaves the shown list, fullList and TempSearch
                // unchanged.
                var dbCustomers = _customerEventsService.GetAllCustomers();
                var lstCustomers = new List<CustomerViewModel>();

                if (dbCustomers != null && dbCustomers.Count > 0)
                {
                    // Name is "First Last" and address is "Street\nCity", with missing parts as
                    // empty text. The chat icon shows only for registered users, and only while
                    // DontDisplayChat is false.
                    lstCustomers = dbCustomers
                                         .Select(x => new CustomerViewModel(x, x.FirstName + " " + x.LastName, x.Address?.Street + "\n" + x.Address?.City, x.AvatarMedia?.Url, !DontDisplayChat && x.IsRegisteredUser))
                                         .ToList();

                    UpdateCustomers(lstCustomers);

                    // fullList becomes the same dictionary instance as customers, so it holds the
                    // fresh unfiltered grouping.
                    fullList.Clear();
                    fullList = customers;

                    fullSectionHeaders = SectionHeaders;

                    // Applies any pending search through the SearchQuery setter. The field is then
                    // cleared directly, so the TempSearch setter does not start another reload.
                    SearchQuery = TempSearch;
                    _tempSearch = string.Empty;
                    Refresh = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading or mapping is turned into an API error response. The busy
                // state is cleared and the formatted message is shown in an alert.
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
                _dialogService.Alert("Error", errorResponse.GetFormattedString(), "OK");
            }
        }

        /// <summary>
        /// Starts the first load without awaiting it.
        /// </summary>
        public void Init()
        {
            LoadCustomersFromServerAsync();
        }

        private void UpdateCustomers(List<CustomerViewModel> rawCustomers)
        {
            var sortedDictionary = new Dictionary<string, List<CustomerViewModel>>();
            // The key is the upper-cased first character when it is a letter, else "#". Groups are
            // ordered by key and rows by Name. For example, "bob Ray", "Anna Lee" and " " give "#"
            // [" "], "A" ["Anna Lee"] and "B" ["bob Ray"].
            sortedDictionary = rawCustomers.GroupBy(c => (c.Name.Substring(0, 1).All(Char.IsLetter)) ? c.Name.Substring(0, 1).ToUpper() : "#")
                                .OrderBy(c => c.Key)
                                .ToDictionary(x => x.Key, x => x.OrderBy(j => j.Name).ToList());
            // Sets the field directly, so no Customers change is raised here. SectionHeaders below
            // is set through its property and does raise one.
            customers = sortedDictionary;

            var i = 0;
            SectionHeaders = new Dictionary<string, int>();
            // Offsets add up the row counts. For example, sections A (2 rows) and B (3 rows) give
            // A=0 and B=2.
            foreach (var item in sortedDictionary)
            {
                SectionHeaders.Add(item.Key, i);
                i += item.Value.Count;
            }
        }

        public Dictionary<string, List<CustomerViewModel>> Customers
        {
            get
            {
                return customers;
            }
            set
            {
                // SetProperty already notifies when the value changes; the explicit raise notifies
                // again even when the value is the same.
                SetProperty(ref customers, value);
                RaisePropertyChanged(() => Customers);
            }
        }

        public Dictionary<string, int> SectionHeaders
        {
            get
            {
                return _sectionHeaders;
            }
            set
            {
                SetProperty(ref _sectionHeaders, value);
                RaisePropertyChanged(() => SectionHeaders);
            }
        }

        public bool Refresh
        {
            get => _refresh;
            set
            {
                SetProperty(ref _refresh, value);
                RaisePropertyChanged(() => Refresh);
            }
        }

        public bool DontDisplayChat
        {
            get => _dontDisplayChat;
            set
            {
                SetProperty(ref _dontDisplayChat, value);
                RaisePropertyChanged(() => DontDisplayChat);
            }
        }

        private MvxSubscriptionToken _customerListUpdateToken;
        private IMemoryCacheService cacheService;

        public void RegisterCustomersListUpdateNotificationListener()
        {
            // Any CustomersListUpdateNotification triggers a full rebuild from the service's
            // customers.
            _customerListUpdateToken = _messenger.Subscribe<CustomersListUpdateNotification>(OnCustomersListUpdateNotification);
        }
        private void OnCustomersListUpdateNotification(CustomersListUpdateNotification notification)
        {
            LoadCustomersFromServerAsync();
        }

        public override void Prepare(TParameter parameter)
        {
        }
    }

    /// <summary>
    /// One row of the list: it keeps the source customer and the display values chosen at
    /// construction.
    /// </summary>
    public class CustomerViewModel 
    {
        private static readonly string defaultAvatar = "res:user_avatar_default.png";

        public ProCustomerData Data { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string AvatarUrl { get; set; }
        public bool DisplayChatIcon { get; set; }
        public bool HideChatIcon { get; }

        
        /// <summary>
        /// Returns a new single-item list holding a circle transformation on every read.
        /// </summary>
        public List<ITransformation> CircleTransform { get => new List<ITransformation> { new CircleTransformation() }; }

        public CustomerViewModel(
            ProCustomerData data,
            string name,
            string address,
            string avatarUrl,
            bool displayChatIcon)
        {
            Data = data;
            Name = name;
            Address = address;
            // The avatar falls back in order: the given URL, then a generated avatar keyed by
            // Name, then the default resource. For example, a customer with no first or last name
            // has Name " ", which is whitespace, so gets the default avatar.
            string navDrawerAvatar = string.IsNullOrWhiteSpace(Name)
                ? defaultAvatar : ViewConstants.GeneratedAvatar_NavDrawer + Name;
            AvatarUrl = string.IsNullOrWhiteSpace(avatarUrl) 
                ? navDrawerAvatar : avatarUrl;
            DisplayChatIcon = displayChatIcon;
            // Fixed at construction; changing DisplayChatIcon later does not update it.
            HideChatIcon = !displayChatIcon;
        }
    }
}
