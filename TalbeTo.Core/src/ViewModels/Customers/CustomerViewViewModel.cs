/*
 * Shows one customer's details together with a short preview of that customer's tasks and
 * invoices, and offers commands to open the edit, task, invoice and chat screens. Prepare takes
 * the incoming customer record, fetches the full record when it has a ProCustomerId, fills the
 * bound display properties and then loads tasks before invoices. Both lists are requested with the
 * same paging object and rebuilt from scratch on every reload, whether triggered by the refresh
 * command, a task status change, an invoice change or a RefreshCustomerMessage. The draft Invoice
 * carries the current customer into each invoice-related navigation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using CyveVia.Core.ViewModels.Base;
using TalbeTo.Core.Resources;


namespace TalbeTo.Core.ViewModels.Customers
{
    public class CustomerViewViewModel : BaseViewModel<ProCustomerData>
    {

        public readonly ITaskService _taskService;
        private readonly IMemoryCacheService _cacheService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private readonly IProfessionalService _proService;
        public readonly IInvoiceService _invoiceService;
        public readonly ICustomerService _customerService;

        private readonly MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Shared by LoadTasks and LoadInvoices, so both previews request a fetch size of three
        /// with the same paging object.
        /// </summary>
        private PagingInfo _pagingInfo = new PagingInfo {FetchSize = 3, NextId = "" };
        public ProCustomerData CustomerData;
        /// <summary>
        /// Draft invoice built from the cached pro id and used as the navigation parameter for
        /// editing the customer, listing invoices and creating an invoice; ProCustomer is set on it
        /// just before each of those navigations.
        /// </summary>
        public HkInvoice Invoice;
        private MvxNotifyTask _myDashboardLandingNotifier;
        public int InvoiceCount = 0;
        public int TaskCount = 0;
        public string StringTasks => Resources.UiStrings.tasks;
        public string StringInvoice => Resources.UiStrings.invoices;
        public string StringAddNotes => Resources.UiStrings.customer_add_notes_string;
        public IMvxCommand CloseCustomerViewCommand { get; set; }
        public IMvxCommand EditCustomerCommand { get; set; }
        public IMvxCommand OpenTasksCommand { get; }
        public IMvxAsyncCommand OpenInvoicesCommand { get; }
        public IMvxCommand RefreshDashboardCommand { get; }
        public IMvxAsyncCommand AddCustomerToInvoiceCommand { get; set; }
        public IMvxCommand<HkTask> TaskSelectedCommand { get; }
        public IMvxAsyncCommand<HkInvoice> InvoiceSelectedCommand { get; }
        public IMvxCommand<HkTask> TaskDeleteOrDoneCommand { get; }
        public double DefaultLatitude => 38.557278;
        public double DefaultLongitude => -100.612005;
        /// <summary>
        /// The zoom scales run in opposite directions per platform: on iOS, High is the larger
        /// number (9000000 against 1000), while on Android, High is the smaller one (1 against 15).
        /// </summary>
        public double IosHighMapZoom => 9000000;
        public double IosLowMapZoom => 1000;


        public double AndroidHighMapZoom => 1;
        public double AndroidLowMapZoom => 15;

        private string _customerNotes = string.Empty;
        private string _customerName = string.Empty;
        private bool _isRegisteredUser = false;
        private bool _hideChatIcon = false;
        private string _customerAddress = string.Empty;
        private bool _displayNotes = false;
        private bool _displayTasks = false;
        private bool _displayMoreTasks = false;
        private bool _displayInvoices = false;
        private bool _displayMoreInvoices = false;

        public CustomerViewViewModel(ITaskService taskService, IMemoryCacheService cacheService,
            IMvxNavigationService navigationService, IMvxMessenger messenger, IDialogService dialogService,
            IInvoiceService invoiceService, IProfessionalService proService, IUserService userService, ICustomerService customerService)
        {
            _taskService = taskService;
            _cacheService = cacheService;
            _navigationService = navigationService;
            _messenger = messenger;
            _dialogService = dialogService;
            _invoiceService = invoiceService;
            _proService = proService;
            _customerService = customerService;
            // Starts as an empty record rather than null, so the `CustomerData != null` check in
            // Prepare passes even when the server fetch does not succeed.
            CustomerData = new ProCustomerData();
            Invoice = new HkInvoice(_cacheService.Get<string>(Keys.ProId));

            Tasks = new MvxObservableCollection<HkTask>();

            TaskSelectedCommand = new MvxAsyncCommand<HkTask>(TaskSelected);

            InvoiceSelectedCommand = new MvxAsyncCommand<HkInvoice>(InvoiceSelected);

            AddCustomerToInvoiceCommand = new MvxAsyncCommand(DoAddCustomerToInvoice);

            OpenInvoicesCommand = new MvxAsyncCommand(DoOpenInvoices);
            // Wraps ReloadLists in an MvxNotifyTask and publishes it through
            // MyDashboardLandingNotifier, so the view can bind to the reload's running and faulted
            // state instead of the command awaiting it.
            RefreshDashboardCommand = new MvxCommand(() => MyDashboardLandingNotifier =
                MvxNotifyTask.Create(async () => await ReloadLists()));

            TaskDeleteOrDoneCommand = new MvxCommand<HkTask>(TaskDeleteOrDone);

            // The token is kept in a field because the MvvmCross messenger drops a subscription
            // once its token is no longer referenced.
            _token = _messenger.Subscribe<RefreshCustomerMessage>(RefreshCustomer);

            CloseCustomerViewCommand = new MvxCommand(() =>
            {
                _navigationService.Close(this);
            });
            EditCustomerCommand = new MvxCommand(() =>
           {
               this.IsNavigating = true;
               // The customer is attached at click time, so the edit screen receives the record as
               // it currently stands, including any update from RefreshCustomer.
               Invoice.ProCustomer = CustomerData;
               _navigationService.Navigate<CustomerCreateEditViewModel, HkInvoice>(Invoice);
           });
            OpenTasksCommand = new MvxCommand(() =>
          {
              this.IsNavigating = true;
              _navigationService.Navigate<CustomerTasksViewModel, ProCustomerData>(CustomerData);
          });

            Invoices = new MvxObservableCollection<HkInvoice>();
            Tasks = new MvxObservableCollection<HkTask>();

            // Chat
            this.EnableChat(userService);
        }


        /// <summary>
        /// DeleteItem is started without being awaited, so this method returns before the status
        /// update and reload finish; DeleteItem catches and logs its own exceptions.
        /// </summary>
        public void TaskDeleteOrDone(HkTask item)
        {
            DeleteItem(item);
        }
        
        private async Task DoOpenInvoices()
        {
            this.IsNavigating = true;
            Invoice.ProCustomer = CustomerData;
            await _navigationService.Navigate<CustomerInvoicesViewModel, HkInvoice>(Invoice);
        }

        private async Task DoAddCustomerToInvoice()
        {
            this.IsNavigating = true;
            Invoice.ProCustomer = CustomerData;
            // The returned invoice is not used; instead the invoice list is reloaded from the
            // server. That reload is not awaited, so the draft is replaced right away with a fresh
            // one for the next add.
            var result = await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice, HkInvoice>(Invoice);
            LoadInvoices();
            Invoice = new HkInvoice(_cacheService.Get<string>(Keys.ProId));
        }

        /// <summary>
        /// MvvmCross calls Prepare before the view is shown, and because it is async void, nothing
        /// waits for the fetch and list loading to finish. Any exception in these steps is only
        /// written to the console.
        /// </summary>
        public override async void Prepare(ProCustomerData data)
        {
            try
            {
            // A record without a ProCustomerId is displayed exactly as passed; otherwise the full
            // record is fetched using ProId and ConsumerId.
            if (data.ProCustomerId == null)
            {
                CustomerData = data;
                
            }
            else
            {
                GetProCustomerRequestData requestData = new GetProCustomerRequestData();

                requestData.ProId = data.ProId;
                requestData.ConsumerId = data.ConsumerId;

                DefaultResponseData<GetProCustomerResponseData> response =
                    await _customerService.GetProCustomer(requestData);

                // Compares the status case-insensitively by uppercasing both sides. If the status
                // is anything else, CustomerData keeps the empty record from the constructor, and
                // the display block below runs with its empty fields.
                if (response.Status.ToUpper() == UiStrings.Ok.ToUpper())
                {
                    CustomerData = response.Message.Customer;

                    // The server record's location wins; the caller's location is only used when
                    // the server returns none.
                    if (CustomerData.LocationData == null)
                    {
                        CustomerData.LocationData = data.LocationData;
                    }
                
                }
            }
                
            if (CustomerData != null)
            {
                IsRegisteredUser = CustomerData.IsRegisteredUser;
                CustomerName = CustomerData.FirstName + " " + CustomerData.LastName;
                // The check is on LocationData, but the text is built from Address. For example,
                // Street "1 Main" and City "Springfield" give "1 Main\n Springfield", while a set
                // LocationData with a null Address gives just "\n ".
                CustomerAddress = CustomerData.LocationData != null
                    ? CustomerData.Address?.Street + "\n " + CustomerData.Address?.City
                    : "Unable to resolve map";

                // Both lists load before the notes fields are assigned, so the notes stay empty on
                // screen until both requests have returned.
                await LoadTasksAndInvoices();

                CustomerNotes = CustomerData.Notes;

                DisplayNotes = !string.IsNullOrEmpty(CustomerNotes);

                // Points the chat at this customer's user id; ViewAppeared sets it again each time
                // the view is shown.
                ChatHelper.ResolvedUserId = CustomerData.ConsumerUserId;

                // Needed because CustomerData and the other plain public fields do not raise
                // change notifications on their own.
                await RaiseAllPropertiesChanged();
            }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            
        }

        public MvxNotifyTask MyDashboardLandingNotifier
        {
            get => _myDashboardLandingNotifier;
            private set => SetProperty(ref _myDashboardLandingNotifier, value);
        }

        /// <summary>
        /// None of these setters compare the old and new values, so assigning the same value still
        /// raises PropertyChanged.
        /// </summary>
        public string CustomerNotes
        {
            get => _customerNotes;
            set
            {
                _customerNotes = value;
                RaisePropertyChanged(() => CustomerNotes);
            }
        }

        public string CustomerName
        {
            get => _customerName;
            set
            {
                _customerName = value;
                RaisePropertyChanged(() => CustomerName);
            }
        }

        public bool IsRegisteredUser
        {
            get => _isRegisteredUser;
            set
            {
                _isRegisteredUser = value;
                // Keeps HideChatIcon as the inverse of IsRegisteredUser whenever it is set through
                // this property, so unregistered customers get no chat icon.
                HideChatIcon = !value;
                RaisePropertyChanged(() => IsRegisteredUser);
            }
        }

        public bool HideChatIcon
        {
            get => _hideChatIcon;
            set
            {
                _hideChatIcon = value;
                RaisePropertyChanged(() => HideChatIcon);
            }
        }

        public string CustomerAddress
        {
            get => _customerAddress;
            set
            {
                _customerAddress = value;
                RaisePropertyChanged(() => CustomerAddress);
            }
        }

        public bool DisplayNotes
        {
            get => _displayNotes;
            set
            {
                _displayNotes = value;
                RaisePropertyChanged(() => DisplayNotes);
            }
        }
        public bool DisplayTasks
        {
            get => _displayTasks;
            set
            {
                _displayTasks = value;
                RaisePropertyChanged(() => DisplayTasks);
            }
        }
        public bool DisplayMoreTasks
        {
            get => _displayMoreTasks;
            set
            {
                _displayMoreTasks = value;
                RaisePropertyChanged(() => DisplayMoreTasks);
            }
        }
        public bool DisplayInvoices
        {
            get => _displayInvoices;
            set
            {
                _displayInvoices = value;
                RaisePropertyChanged(() => DisplayInvoices);
            }
        }
        public bool DisplayMoreInvoices
        {
            get => _displayMoreInvoices;
            set
            {
                _displayMoreInvoices = value;
                RaisePropertyChanged(() => DisplayMoreInvoices);
            }
        }
        public bool CustomerUpdated => true;

        private async Task LoadTasksAndInvoices()
        {
            await LoadTasks();
            await LoadInvoices();
        }

        /// <summary>
        /// An open task is marked done and a done task is marked deleted; a task with any other
        /// status is left alone. Each branch removes the item on the main thread, then publishes
        /// RefreshHomeTasksMessage so other task lists refresh, then reloads both previews here.
        /// </summary>
        private async Task DeleteItem(HkTask item)
        {
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);
                if (ViewConstants.TaskOpen.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDone);
                    InvokeOnMainThread(() => this.Tasks.Remove(item));
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                    await ReloadLists();
                }

                if (ViewConstants.TaskDone.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDeleted);
                    InvokeOnMainThread(() => this.Tasks.Remove(item));
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                    await ReloadLists();
                }


            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

        }

        /// <summary>
        /// The service result is discarded, so the only way a failure reaches the caller is as an
        /// exception.
        /// </summary>
        public async Task UpdateTask(string taskId, string status)
        {
            UpdateTaskStatusRequestData requestData = new UpdateTaskStatusRequestData
            {
                TaskId = taskId,
                Status = status
            };

            var result = await _taskService.UpdateTaskStatus(requestData);
        }

        public async Task DeleteInvoice(HkInvoice item)
        {

            // RemoveInvoice takes a list of ids, so this single invoice is wrapped in a
            // one-element list.
            var deleteInvoiceList = new List<string>();

            deleteInvoiceList.Add(item.Invoice.InvoiceId);

            var removeInvoiceRequestData = new RemoveInvoiceRequestData {InvoiceIds = deleteInvoiceList};
            try
            {
                await _invoiceService.RemoveInvoice(removeInvoiceRequestData);
                InvokeOnMainThread(() => this.Invoices.Remove(item));
                // Removing the item locally gives immediate feedback; the reload that follows is
                // not awaited and replaces the list with the server's contents.
                LoadInvoices();
            }
            catch (Exception e)
            {
                // Resets IsBusy on failure; nothing in this method sets it to true.
                this.IsBusy = false;
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// No exception handling here, so a failed request or a null Message propagates to the
        /// caller: Prepare or DeleteItem log it, and the notifier captures it.
        /// </summary>
        private async Task LoadTasks()
        {
            var proId = _cacheService.Get<string>(Keys.ProId);
            DefaultResponseData<GetTasksResponseData> results =
                await _taskService.GetAllTasksForCustomer(new GetTasksForCustomerRequestData()
                    {ProId = proId, ConsumerId = CustomerData.ConsumerId, PagingInfo = _pagingInfo});

            //load values into command    
            MvxAsyncCommand<HkTask> deleteCommand = new MvxAsyncCommand<HkTask>(DeleteItem);

            List<HkTask> taskList = new List<HkTask>();

            foreach (ElsaRiaTask result in results.Message.Tasks)
            {
                taskList.Add(new HkTask(result, deleteCommand));
            }

            //refresh task list
            Tasks.Clear();
            // The same collection instance is refilled rather than replaced, so views bound to
            // Tasks keep their reference.
            Tasks.AddRange(taskList);
            RaisePropertyChanged(() => Tasks);

            // For example, three tasks returned with a non-null NextId set both DisplayMoreTasks
            // and DisplayTasks to true, while zero tasks with a null NextId set both to false.
            DisplayMoreTasks = results.Message.NextId != null;


            DisplayTasks = results.Message.Tasks.Count > 0;
        }

        /// <summary>
        /// Follows the same pattern as LoadTasks: a single page is requested, each item is wrapped
        /// with a shared delete command bound to DeleteInvoice, and the collection is refilled.
        /// DisplayMoreInvoices depends on NextId being non-null, and DisplayInvoices on the count
        /// being above zero.
        /// </summary>
        private async Task LoadInvoices()
        {
            string proId = _cacheService.Get<string>(Keys.ProId);

            DefaultResponseData<GetInvoicesResponseData> loadedInvoiceList =
                await _invoiceService.GetConsumerInvoices(new GetConsumerInvoicesRequestData()
                    {ConsumerId = CustomerData.ConsumerId, ProId = proId, PagingInfo = _pagingInfo});

            //load values into command    
            MvxAsyncCommand<HkInvoice> deleteCommand = new MvxAsyncCommand<HkInvoice>(DeleteInvoice);

            List<HkInvoice> invoiceList = new List<HkInvoice>();

            foreach (ElsaRiaInvoice result in loadedInvoiceList.Message.Invoices)
            {
                invoiceList.Add(new HkInvoice(result, deleteCommand));
            }

            //refresh invoice list
            Invoices.Clear();
            Invoices.AddRange(invoiceList);
            RaisePropertyChanged(() => Invoices);

            DisplayMoreInvoices = loadedInvoiceList.Message.NextId != null;

            DisplayInvoices = loadedInvoiceList.Message.Invoices.Count > 0;
        }

        private async Task TaskSelected(HkTask selectedTask)
        {
            this.IsNavigating = true;
            await _navigationService.Navigate<TaskEditViewModel, CyveVia.Core.ViewModels.BaseHkTask>(selectedTask);
        }

        private async Task InvoiceSelected(HkInvoice selectedInvoice)
        {
            this.IsNavigating = true;
            // Unlike DoAddCustomerToInvoice, the invoice lists are not reloaded after this
            // navigation returns.
            await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice, HkInvoice>(selectedInvoice);
        }

        public MvxObservableCollection<HkTask> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                RaisePropertyChanged(() => Tasks);
            }
        }
        public MvxObservableCollection<HkInvoice> Invoices
        {
            get { return _invoices; }
            set
            {
                _invoices = value;
                RaisePropertyChanged(() => Invoices);
            }
        }

        private MvxObservableCollection<HkTask> _tasks;

        private MvxObservableCollection<HkInvoice> _invoices;

        /// <summary>
        /// Tasks load strictly before invoices, so an exception while loading tasks also skips the
        /// invoice reload.
        /// </summary>
        private async Task ReloadLists()
        {
            await LoadTasks();
            await LoadInvoices();
        }

        /// <summary>
        /// Only the name, address and notes are updated from the message; IsRegisteredUser and the
        /// chat id keep the values set in Prepare.
        /// </summary>
        private void RefreshCustomer(RefreshCustomerMessage message)
        {
            if (message != null)
                if (message.Data != null)
                {
                    CustomerData = message.Data;
                    CustomerName = CustomerData.FirstName + " " + CustomerData.LastName;
                    CustomerAddress = CustomerData.LocationData != null
                        ? CustomerData.Address?.Street + "\n " + CustomerData.Address?.City
                        : "Unable to resolve map";
                    CustomerNotes = CustomerData.Notes;
                    DisplayNotes =
                    !string.IsNullOrEmpty(CustomerNotes);
                }

            // The lists are reloaded even when the message or its data is null. This call is not
            // awaited, so all properties are raised before the new lists arrive, and the lists
            // then notify separately.
            ReloadLists();
            this.RaiseAllPropertiesChanged();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Until Prepare's fetch completes, CustomerData is the empty record from the
            // constructor, so a view that appears early gets that record's default values here.
            ChatHelper.CanClickChatButton = CustomerData.IsRegisteredUser;
            ChatHelper.ResolvedUserId = CustomerData.ConsumerUserId;
        }
    }
}
