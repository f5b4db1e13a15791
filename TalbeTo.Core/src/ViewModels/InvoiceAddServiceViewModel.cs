/*
 * Lets the user pick a completed task or a service and add it as a new line on the invoice passed
 * to Prepare, then closes and returns the updated invoice to the caller. Prepare stores the
 * invoice and starts two loads: completed tasks for the invoice's consumer, and the professional's
 * services. Both loads use the professional id read from the memory cache. Loaded services are
 * kept twice: FullList holds the unfiltered set and Services holds what is displayed, so
 * SearchQuery can filter FullList into Services. Opening a service goes to the service maintenance
 * screen; if that screen returns an invoice, this view closes with it, otherwise the services are
 * reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.Constants;
using CyveVia.Core.Utils;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels
{
    public class InvoiceAddServiceViewModel : CyveVia.Core.ViewModels.Base.BaseViewModel<HkInvoice, HkInvoice>
    {
        private readonly IMemoryCacheService _cacheService;
		private readonly IDialogService _dialogService;
        private readonly IProfessionalService _proService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IInvoiceService _invoiceService;
		private readonly ITaskService _taskService;
		
        public string TabTitle => "Add Task";
        public IMvxCommand<HkTask> AddTaskCommand { get; set; }
		public IMvxCommand<HkService> AddServiceCommand { get; set; }
		public IMvxCommand CancelCommand { get; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public IMvxAsyncCommand<HkService> ViewServiceCommand { get; set; }
        public IMvxCommand<HkTask> ViewTaskCommand { get; }
        
        public HkInvoice Invoice { get; private set; }
        public string NavBarRightText { get; set; } = "New";
        /// <summary>
        /// Paging sent with every completed-tasks request; the same instance is reused rather than
        /// rebuilt per call.
        /// </summary>
        private PagingInfo _pagingInfo = new PagingInfo { FetchSize = 3, NextId = "" };

        /// <summary>
        /// Unfiltered services from the most recent load; the SearchQuery setter always filters
        /// from this list, never from Services.
        /// </summary>
        private List<HkService> FullList = new List<HkService>();
		
		public InvoiceAddServiceViewModel(IInvoiceService invoiceService, IProfessionalService proService, IMvxNavigationService navigationService, IMemoryCacheService cacheService, IDialogService dialogService, ITaskService taskService)
		{
			_cacheService = cacheService;
			_dialogService = dialogService;
			_proService = proService;
			_navigationService = navigationService;
			_invoiceService = invoiceService;
			_taskService = taskService;
			
			CancelCommand = new MvxCommand(DoCancel);
			AddTaskCommand = new MvxCommand<HkTask>(DoAddTask);
			AddServiceCommand = new MvxCommand<HkService>(DoAddService);
			ViewServiceCommand = new MvxAsyncCommand<HkService>(DoViewService);
			ViewTaskCommand = new MvxAsyncCommand<HkTask>(DoViewTask);
			// The right-hand "New" button opens service creation rather than adding a line.
			NavBarRightActionCommand = new MvxAsyncCommand(DoNewService);

			Tasks = new MvxObservableCollection<HkTask>();
        }
        
        private void DoCancel()
        {
            _navigationService.Close(this);
        }
		
		/// <summary>
		/// Copies the service's pro-service fields into a new invoice line. When ProServiceId is
		/// null or empty, the line uses the service's own ServiceId instead. Quantity is written
		/// with two decimals in invariant culture: 2 becomes "2.00" and 1.5 becomes "1.50".
		/// </summary>
		private void DoAddService(HkService service)
		{
			var invoiceLine = new InvoiceLineData();

			invoiceLine.ProServiceId = service.ProService.ProServiceId;

			if (string.IsNullOrEmpty(service.ProService.ProServiceId))
			{
				invoiceLine.ProServiceId = service.ServiceId;
			}

			invoiceLine.Description = service.ProService.Description;
			invoiceLine.Price = service.ProService.Price;
			invoiceLine.Quantity = service.ProService.Quantity.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

			// Starts a new list when the invoice has no lines yet; assigning it back makes sure
			// the invoice holds the list that received the new line.
			var invoiceLines = Invoice.Invoice.InvoiceLine ?? new List<InvoiceLineData>();
			invoiceLines.Add(invoiceLine);
			Invoice.Invoice.InvoiceLine = invoiceLines;

			_navigationService.Close(this, Invoice);
		}

		/// <summary>
		/// A task line carries only the task id and name as its description; price and quantity
		/// stay unset.
		/// </summary>
		private void DoAddTask(HkTask task)
		{
			var invoiceLine = new InvoiceLineData();

			invoiceLine.TaskId = task.Task.TaskId;
			invoiceLine.Description = task.Task.Name;
			
			var invoiceLines = Invoice.Invoice.InvoiceLine ?? new List<InvoiceLineData>();
			invoiceLines.Add(invoiceLine);
			Invoice.Invoice.InvoiceLine = invoiceLines;

			_navigationService.Close(this, Invoice);
		}

		/// <summary>
		/// Opens the task editor with the flag set to false first; the editor's result is not used
		/// here.
		/// </summary>
		private async Task DoViewTask(HkTask task)
		{
			IsNavigating = true;
			task.IsNotFromInvoiceFlow = false;
			
			await _navigationService.Navigate<TaskEditViewModel, BaseHkTask>(task);
		}

		/// <summary>
		/// The chosen service is placed on Invoice.ProService, so the maintenance screen receives
		/// it inside the invoice it is given. A non-null result replaces Invoice and closes this
		/// view with it. A null result keeps this view open and reloads the services.
		/// </summary>
		private async Task DoViewService(HkService service)
		{
			IsNavigating = true;
			Invoice.ProService = service;
			
			service.IsFromInvoiceFlow = true;
			
			var navMenu = await _navigationService.Navigate<ServiceMaintainViewModel, HkInvoice, HkInvoice>(Invoice);

			if (navMenu != null)
			{
				Invoice = navMenu;
				
				// On platforms other than iOS, the view waits 50 ms after the maintenance screen
				// returns before closing.
				if (SharedAppSettings.Platform != ViewConstants.IOS)
				{
					await Task.Delay(50);
				}

				await _navigationService.Close(this, Invoice);
			}   
			else
			{
				RefreshService();
			}
		}

		/// <summary>
		/// Opens the maintenance screen with no parameter. If it returns an invoice, the new
		/// service's description becomes the search text, which filters the list down to matching
		/// services. The reload re-applies that search when it finishes.
		/// </summary>
		private async Task DoNewService()
		{
			IsNavigating = true;

			var navMenu = await _navigationService.Navigate<ServiceMaintainViewModel, HkInvoice>();

			if (navMenu != null)
			{
				IsNavigating = false;
				RefreshService();
				SearchQuery = navMenu.ProService.Description;
			}   
			RefreshService();
		}
		
		/// <summary>
		/// Starts the server load without waiting, so Services and FullList change later, when the
		/// request completes.
		/// </summary>
		private async void RefreshService()
		{
			LoadProServicesFromServer();
		}

		private MvxObservableCollection<HkTask> _tasks;
        
        public MvxObservableCollection<HkTask> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                RaisePropertyChanged(() => Tasks);
            }
        }
        
        private string _searchQuery;
        /// <summary>
        /// A non-empty query filters case-insensitively by substring: "clean" matches "Window
        /// Cleaning". An empty or null query restores every service in FullList.
        /// TasksForCustomerVisible is re-raised because tasks are hidden while a search is active.
        /// </summary>
        public string SearchQuery
        {
            get { return _searchQuery; }
            set
            {
                SetProperty(ref _searchQuery, value, "SearchQuery");
                if (!string.IsNullOrEmpty(SearchQuery))
                {
                    var filteredProServices = FullList.Where(r => r.Description.ToLower().Contains(SearchQuery.ToLower())).ToList();
					
                    UpdateServices(filteredProServices);
                }
                else
                {
	                Services.Clear();
	                Services.AddRange(FullList);
	                RaisePropertyChanged(() => Services);
                }
                RaisePropertyChanged(() => SearchQuery);
				RaisePropertyChanged(() => TasksForCustomerVisible);
			}
        }
        private void UpdateServices(List<HkService> filteredServices)
        {
            Services.Clear();
            Services.AddRange(filteredServices);
            RaisePropertyChanged(() => Services);
        }
        
        protected bool _refresh;

        public bool Refresh
        {
            get => _refresh;
            set
            {
                SetProperty(ref _refresh, value, "Refresh");
                RaisePropertyChanged(() => Refresh);
            }
        }

        
        private MvxObservableCollection<HkService> _services = new MvxObservableCollection<HkService>();
        public MvxObservableCollection<HkService> Services
        {
            get
            {
                return _services;
            }
            set
            {
                _services = value;
                RaisePropertyChanged(() => Services);
            }
        }
        
        /// <summary>
        /// Reads ConsumerId from Invoice, so Invoice must already be set. Each returned API task is
        /// wrapped in an HkTask, and the result replaces the contents of Tasks.
        /// </summary>
        private async Task LoadTasks()
		{
			var proId = _cacheService.Get<string>(Keys.ProId);
            
            var request = new GetTasksForCustomerRequestData
            {
	            ProId = proId,
	            ConsumerId = Invoice.Invoice.ConsumerId,
				PagingInfo = _pagingInfo
            };
            
			var results = await _taskService.GetCompletedTasksForCustomer(request);
			
			// A single delete command instance is shared by every task wrapper built in this load.
			var deleteCommand = new MvxAsyncCommand<HkTask>(DeleteTask);
			string ProId = _cacheService.Get<string>(Keys.ProId);
	
            // convert from Api models to local models
            List<HkTask> taskList = new List<HkTask>();
            foreach (var result in results.Message.Tasks)
            {
                taskList.Add(new HkTask(result, deleteCommand: deleteCommand ));
            }

			Tasks.Clear();
			Tasks.AddRange(taskList);
			RaisePropertyChanged(() => Tasks);
			RaisePropertyChanged(() => TasksForCustomerVisible);
		}
        
        private async Task DeleteTask(HkTask item)
        {
        }
		
        /// <summary>
        /// Fetches the professional's services together with precanned ones, wraps each in an
        /// HkService and refills both Services and FullList. Any exception is written to the
        /// console. If the failure happens before the lists are cleared, the lists keep their
        /// previous contents.
        /// </summary>
        private async Task LoadProServicesFromServer()
        {
			try
			{
				var proId = _cacheService.Get<string>(Keys.ProId);
				var results = await _invoiceService.GetProServicesWithPrecannedServices(proId);

				List<HkService> proServiceList = new List<HkService>();
				foreach (var result in results.Message)
				{
					proServiceList.Add(new HkService(result));
				}

				Services.Clear();
				FullList.Clear();
				Services.AddRange(proServiceList);
				RaisePropertyChanged(() => Services);

				FullList.AddRange(proServiceList);
				if (!string.IsNullOrEmpty(SearchQuery))
				{
					// Assigning the query to itself reruns the setter's filter against the newly
					// loaded FullList, so the display keeps honouring an active search.
					SearchQuery = SearchQuery;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
        
        /// <summary>
        /// True only when at least one task is loaded and the search text is null or empty.
        /// </summary>
        public bool TasksForCustomerVisible
        {
            get
            {
                return Tasks.Count > 0 && string.IsNullOrEmpty(SearchQuery) ;
            }
        }

		/// <summary>
		/// Only the services load is returned here; tasks are loaded in Prepare alone.
		/// </summary>
		public Task GetLoadMethod()
		{
			return LoadProServicesFromServer();
		}

		public MvxNotifyTask RefreshNotifier { get; private set; }
		public MvxNotifyTask NextPageNotifier { get; private set; }

		/// <summary>
		/// Stores and announces the notifier, then returns the same instance so a caller can assign
		/// and use it in one expression.
		/// </summary>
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

		/// <summary>
		/// Invoice is assigned before LoadTasks reads its ConsumerId. Neither load is awaited, so
		/// the two requests run concurrently.
		/// </summary>
		public override void Prepare(HkInvoice parameter)
        {
	        Invoice = parameter;
	        LoadTasks();
	        LoadProServicesFromServer();
        }
    }
}
