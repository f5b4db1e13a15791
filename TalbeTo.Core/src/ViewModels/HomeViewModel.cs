using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.Messages;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels
{
    /// <summary>
    /// Home tab of the landing screen. It shows the greeting, three totals, the first page of open
    /// tasks and unpaid invoices, and the badge for unviewed received quotes. ParentViewModel must
    /// be a LandingViewModel before any command runs or any totals arrive, because several members
    /// cast it without a null check.
    /// </summary>
    public class HomeViewModel : BaseViewModel, INavigationBarViewModel
    {
        private readonly IMvxMessenger _messenger;
        private readonly ITaskService _taskService;
        private readonly IProfessionalService _proService;
        private readonly IMemoryCacheService _cacheService;
        private readonly IDialogService _dialogService;
        private readonly IMvxNavigationService _navigationService;
        public readonly IInvoiceService _invoiceService;

        private readonly MvxSubscriptionToken _refreshCustomersToken;
        private readonly MvxSubscriptionToken _refreshInvoicesToken;
        private readonly MvxSubscriptionToken _refreshTasksToken;

        private MvxNotifyTask _myDashboardLandingNotifier;
        private MvxObservableCollection<HkTask> _tasks;
        private MvxObservableCollection<HkInvoice> _invoices;

        /// <summary>
        /// Recomputed on every read, so the greeting follows the clock and the cached user name.
        /// </summary>
        public string TabTitle => GetGreeting();

        public IMvxAsyncCommand RightImageCommand { get; set; }
        public IMvxAsyncCommand ShowQuotesViewModelCommand { get; private set; }
        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }

        public string NavBarRightText { get; set; } = null;

        /// <summary>
        /// One paging object is shared by the task and invoice requests. Each list fetches at most
        /// 3 items. An empty NextId asks for the first page.
        /// </summary>
        private PagingInfo _pagingInfo = new PagingInfo()
        {
            FetchSize = 3,
            NextId = ""
        };
        public string StringCustomer => UiStrings.customers.ToUpper();
        public string StringTask => UiStrings.tasks.ToUpper();
        public string StringInvoice => UiStrings.invoices.ToUpper();
        public string StringTasks => UiStrings.tasks.ToUpper();
        public string StringCreateInvoice => "CREATE INVOICE";
        public string StringCreateInvoiceDescription => "No unpaid invoices";
        public string StringCreateTask => "CREATE TASK";
        public string StringCreateTaskDescription => "No active tasks";
        public IMvxCommand RefreshDashboardCommand { get; }
        public IMvxCommand OpenCustomersCommand { get; }
        public IMvxCommand OpenTasksCommand { get; }
        public IMvxCommand OpenInvoicesCommand { get; }

        public IMvxCommand<HkTask> TaskSelectedCommand { get; }
        public IMvxAsyncCommand<HkInvoice> InvoiceSelectedCommand { get; }
        public IMvxCommand AddInvoiceCommand { get; }

        public IMvxCommand AddTaskCommand { get; }
        public IMvxCommand<HkTask> TaskDeleteOrDoneCommand { get; }

        public HomeViewModel(IMvxMessenger messenger,
            ITaskService taskService,
            IMemoryCacheService cacheService,
            IDialogService dialogService,
            IMvxNavigationService navigationService,
            IProfessionalService proService,
            IInvoiceService invoiceService,
            IUserService userService)
           : base(cacheService)
        {
            _messenger = messenger;
            _taskService = taskService;
            _proService = proService;
            _cacheService = cacheService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _invoiceService = invoiceService;

            Tasks = new MvxObservableCollection<HkTask>();
            Invoices = new MvxObservableCollection<HkInvoice>();

            // Each run replaces the notifier, so bindings observe only the latest reload.
            RefreshDashboardCommand = new MvxCommand(() => MyDashboardLandingNotifier = MvxNotifyTask.Create(ReloadListsAndTotals));
            OpenCustomersCommand = new MvxCommand(OpenCustomers);
            OpenTasksCommand = new MvxCommand(OpenTasks);
            OpenInvoicesCommand = new MvxCommand(OpenInvoices);

            TaskSelectedCommand = new MvxAsyncCommand<HkTask>(TaskSelected);
            InvoiceSelectedCommand = new MvxAsyncCommand<HkInvoice>(DoInvoiceSelected);

            AddInvoiceCommand = new MvxAsyncCommand(DoAddNewInvoice);
            AddTaskCommand = new MvxAsyncCommand(AddTask);

            // The messenger keeps subscriptions only while their tokens are referenced, so the
            // tokens are stored in fields for the lifetime of this view model.
            _refreshCustomersToken = _messenger.Subscribe<RefreshHomeCustomersMessage>((sender) =>
            {
                RefreshHomeCustomers();
            });

            _refreshInvoicesToken = _messenger.Subscribe<RefreshHomeInvoicesMessage>((sender) =>
            {
                RefreshHomeInvoices();
            });

            _refreshTasksToken = _messenger.Subscribe<RefreshHomeTasksMessage>((sender) =>
            {
                RefreshHomeTasks();
            });

            NavBarRightActionCommand = new MvxAsyncCommand(DoRightAction);

            TaskDeleteOrDoneCommand = new MvxCommand<HkTask>(TaskDeleteOrDone);

            EnableChat(userService);

        }

        /// <summary>
        /// Fire-and-forget. DeleteItem catches and logs its own exceptions, so nothing surfaces to
        /// the binding.
        /// </summary>
        public void TaskDeleteOrDone(HkTask item)
        {
            DeleteItem(item);
        }

        public async Task DeleteItem(HkTask item)
        {
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);

                // An open task is marked done. A done task is marked deleted. Each branch removes
                // the row on the UI thread, then publishes RefreshHomeTasksMessage, which this
                // view model also handles by reloading totals and tasks.
                if (ViewConstants.TaskOpen.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDone);
                    InvokeOnMainThread(() => Tasks.Remove(item));
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                }
                if (ViewConstants.TaskDone.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDeleted);
                    InvokeOnMainThread(() => Tasks.Remove(item));
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Re-enables the chat button each time this view comes back into view.
            ChatHelper.CanClickChatButton = true;
        }

        public async Task DoRightAction()
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            await _navigationService.Navigate<QuotesViewModel>();
        }

        private async Task AddTask()
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            _navigationService.Navigate<TaskCreateViewModel, BaseHkTask>(new HkTask(_cacheService.Get<string>(Keys.ProId)));
        }

        private async Task DoAddNewInvoice()
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            // A null result means the invoice screen closed without returning an invoice, so the
            // list is only reloaded when one came back.
            var result = await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice>();
            (ParentViewModel as LandingViewModel).IsNavigating = false;
            if (result != null)
            {
                LoadInvoices();
            }
        }

        private async Task DoInvoiceSelected(HkInvoice selectedInvoice)
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            // The list is reloaded whatever the edit screen returns, since the invoice may have
            // been paid or changed.
            await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice, HkInvoice>(selectedInvoice);
            LoadInvoices();
        }

        public MvxNotifyTask MyDashboardLandingNotifier
        {
            get => _myDashboardLandingNotifier;
            private set => SetProperty(ref _myDashboardLandingNotifier, value);
        }

        private string _customerCount = "0";
        public string CustomerCount
        {
            get => _customerCount;
            set
            {
                _customerCount = value;
                RaisePropertyChanged(() => CustomerCount);
            }
        }

        private string _taskCount = "0";
        public string TaskCount
        {
            get => _taskCount;
            set
            {
                _taskCount = value;
                RaisePropertyChanged(() => TaskCount);
            }
        }

        private string _invoiceCount = "0";
        public string InvoiceCount
        {
            get => _invoiceCount;
            set
            {
                _invoiceCount = value;
                RaisePropertyChanged(() => InvoiceCount);
            }
        }

        public MvxObservableCollection<HkTask> Tasks
        {
            get
            {
                return _tasks;
            }
            set
            {
                _tasks = value;
                RaisePropertyChanged(() => Tasks);
            }
        }

        public MvxObservableCollection<HkInvoice> Invoices
        {
            get
            {
                return _invoices;
            }
            set
            {
                _invoices = value;
                RaisePropertyChanged(() => Invoices);
            }
        }

        private async Task DeleteTask(HkTask item)
        {
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);

                if (ViewConstants.TaskOpen.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDone);
                    InvokeOnMainThread(() => Tasks.Remove(item));
                    _messenger.Publish(new RefreshTaskListMessage(this));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private async Task UpdateTask(string taskId, string status)
        {
            var result = await _taskService.UpdateTaskStatus(
                new UpdateTaskStatusRequestData
                {
                    TaskId = taskId,
                    Status = status
                });

            // Any status change reloads the totals and both lists, so counts stay in step with the
            // server.
            RefreshDashboardCommand.Execute();

        }

        private void RemoveInvoice(HkInvoice item)
        {
            InvokeOnMainThread(() => Invoices.Remove(item));
        }

        /// <summary>
        /// Loading continues in the background. Initialize returns at once so navigation is not
        /// held up by network calls.
        /// </summary>
        public override Task Initialize()
        {
            this.ReloadListsAndTotals();
            return Task.FromResult(0);
        }

        public static DeepLink DeepLinkInfo = new DeepLink("home");

        private string GetGreeting()
        {
            var user = _cacheService.Get<string>(Keys.ProDisplayName);
            // This uses device local time. Hours 0–11 give morning, 12–16 afternoon, and 17–23
            // evening. At 16:59 the greeting is "Good Afternoon", and at 17:00 it is "Good
            // Evening".
            if (DateTime.Now.Hour < 12)
            {
                return "Good Morning " + user;
            }
            else if (DateTime.Now.Hour < 17)
            {
                return "Good Afternoon " + user;
            }
            else return "Good Evening " + user;
        }

        private async Task RefreshHomeCustomers()
        {
            await GetTotals();
        }

        private async Task RefreshHomeInvoices()
        {
            await GetTotals();
            await LoadInvoices();
        }

        private async Task RefreshHomeTasks()
        {
            await GetTotals();
            await LoadTasks();
        }

        /// <summary>
        /// The three loads start together, so they run concurrently. The returned task completes
        /// when all of them finish, so MyDashboardLandingNotifier tracks their outcome.
        /// </summary>
        private async Task ReloadListsAndTotals()
        {
            await Task.WhenAll(
            GetTotals(),
            LoadTasks(),
            LoadInvoices());
        }

        private async Task LoadTasks()
        {
            var proId = _cacheService.Get<string>(Keys.ProId);
            var results = await _taskService.GetTasksForStatus(
                new GetTasksForStatusRequestData
                {
                    ProId = proId,
                    Status = ViewConstants.TaskOpen,
                    PagingInfo = _pagingInfo
                });


            // One delete command is created per load and shared by every task row built below.
            var deleteCommand = new MvxAsyncCommand<HkTask>(DeleteTask);

            var ProId = _cacheService.Get<string>(Keys.ProId);
            List<HkTask> taskList = new List<HkTask>();
            foreach (ElsaRiaTask result in results.Message.Tasks)
            {
                taskList.Add(new HkTask(result, deleteCommand));
            }

            // Clear then AddRange replaces the whole page, so rows from an earlier load never
            // linger.
            Tasks.Clear();
            Tasks.AddRange(taskList);
            RaisePropertyChanged(() => Tasks);

            // A non-null NextId means the server holds more open tasks beyond the 3 shown.
            DisplayMoreTasks = results.Message.NextId != null ? true : false;
            // True when the page came back empty. This drives the "No active tasks" placeholder,
            // not the list itself.
            DisplayTasks = results.Message.Tasks.Count == 0 ? true : false;
        }

        private async Task LoadInvoices()
        {
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);
                var loadedInvoiceList = await _invoiceService.GetUnPaidInvoices(
                    new GetInvoiceRequestData()
                    {
                        ProId = proId,
                        PagingInfo = _pagingInfo
                    });

                // One delete command is shared by every invoice row in this page.
                var deleteCommand = new MvxAsyncCommand<HkInvoice>(DeleteInvoice);

                List<HkInvoice> invoiceList = new List<HkInvoice>();
                foreach (ElsaRiaInvoice result in loadedInvoiceList.Message.Invoices)
                {
                    invoiceList.Add(new HkInvoice(result, deleteCommand));
                }

                Invoices.Clear();
                Invoices.AddRange(invoiceList);
                RaisePropertyChanged(() => Invoices);

                // A non-null NextId means more unpaid invoices exist beyond the 3 shown.
                DisplayMoreInvoices = loadedInvoiceList.Message.NextId != null ? true : false;
                // True when no unpaid invoices came back, which shows the create-invoice
                // placeholder.
                DisplayInvoices = loadedInvoiceList.Message.Invoices.Count == 0 ? true : false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// The row is removed locally first. The reload afterwards lets the next unpaid invoice
        /// fill the freed slot, keeping up to 3 rows.
        /// </summary>
        public async Task DeleteInvoice(HkInvoice item)
        {

            var deleteInvoiceList = new List<string>();
            deleteInvoiceList.Add(item.Invoice.InvoiceId);

            var removeInvoiceRequestData = new RemoveInvoiceRequestData();
            removeInvoiceRequestData.InvoiceIds = deleteInvoiceList;
            try
            {
                await _invoiceService.RemoveInvoice(removeInvoiceRequestData);

                InvokeOnMainThread(() => Invoices.Remove(item));

                LoadInvoices();
            }
            catch (Exception e)
            {
                // Only the flag is reset and the error is logged. The row stays in the list when
                // removal fails.
                IsBusy = false;
                Console.WriteLine(e);
            }
        }

        private async Task TaskSelected(HkTask selectedTask)
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            await _navigationService.Navigate<TaskEditViewModel, BaseHkTask>(selectedTask);
        }

        private void InvoiceSelected(HkInvoice selectedInvoice)
        {
            _dialogService.Alert("", "", "OK");
        }

        private void OpenCustomers()
        {
            // The customer list is asked to refresh before its tab is selected, so it opens with
            // current data.
            _messenger.Publish(new RefreshCustomerListMessage(this));
            _messenger.Publish(new SelectLandingTabMessage(this, typeof(Customers.CustomersViewModel)));
        }

        private void OpenTasks()
        {
            _messenger.Publish(new SelectLandingTabMessage(this, typeof(TasksViewModel)));
        }

        private void OpenInvoices()
        {
            _messenger.Publish(new SelectLandingTabMessage(this, typeof(InvoicesViewModel)));
        }

        private bool _displayTasks = false;
        public bool DisplayTasks
        {
            get => _displayTasks;
            set
            {
                _displayTasks = value;
                RaisePropertyChanged(() => DisplayTasks);
            }
        }

        private bool _displayMoreTasks = false;
        public bool DisplayMoreTasks
        {
            get => _displayMoreTasks;
            set
            {
                _displayMoreTasks = value;
                RaisePropertyChanged(() => DisplayMoreTasks);
            }
        }

        private bool _displayInvoices = false;
        public bool DisplayInvoices
        {
            get => _displayInvoices;
            set
            {
                _displayInvoices = value;
                RaisePropertyChanged(() => DisplayInvoices);
            }
        }

        private bool _displayMoreInvoices = false;
        public bool DisplayMoreInvoices
        {
            get => _displayMoreInvoices;
            set
            {
                _displayMoreInvoices = value;
                RaisePropertyChanged(() => DisplayMoreInvoices);
            }
        }

        private async Task GetTotals()
        {
            // Totals come from the server in one call, separate from the paged lists, so they
            // count every item, not just the 3 shown.
            var proId = _cacheService.Get<string>(Keys.ProId);
            var countTotal = await _proService.GetTotals(proId);
            CustomerCount = countTotal.Message.CustomerCount.ToString();
            TaskCount = countTotal.Message.TaskOpenCount.ToString();
            InvoiceCount = countTotal.Message.InvoiceSendCount.ToString();

            // Badge rule: 0 shows no badge (null), 9 or more shows "9+", anything else shows the
            // number. For example, 0 gives null, 5 gives "5", 9 gives "9+" and 14 gives "9+".
            switch (countTotal.Message.QuoteReceivedNotViewedCount)
            {
                case var _ when countTotal.Message.QuoteReceivedNotViewedCount == 0:
                    BadgeCounter = null;
                    break;
                case var _ when countTotal.Message.QuoteReceivedNotViewedCount >= 9:
                    BadgeCounter = "9+";
                    break;
                default:
                    BadgeCounter = countTotal.Message.QuoteReceivedNotViewedCount.ToString();
                    break;
            }
        }

        private string _badgeCounter = null;
        /// <summary>
        /// Every assignment asks the parent to redraw its badge. GetTotals therefore depends on
        /// ParentViewModel already being set when it completes.
        /// </summary>
        public string BadgeCounter { 
            get => _badgeCounter;
            set
            {
                _badgeCounter = value;
                ((LandingViewModel)ParentViewModel).RefreshBadge();
            }
        }

        public string ImageFileName => "quote_icon_pink";
    }
}
