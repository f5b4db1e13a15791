/*
 * Provides the shared base for invoice list screens, holding the injected services and the
 * Invoices collection. Subclasses supply the loading and the totals through the abstract methods.
 * Deleting an invoice removes it on the server first, then from the collection on the main thread,
 * then recomputes totals. Selecting an invoice opens the invoice maintenance screen; when that
 * screen closes, the list is cleared, paging goes back to the start, and the subclass's load
 * method runs again. The messenger comes from the IoC container rather than the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels
{
    public abstract class InvoiceListViewModel<TParameter, TResult> : BaseViewModel<TParameter> where TParameter : class where TResult : class
    {
        public readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        public readonly ITaskService _taskService;
        public readonly IProfessionalService _proService;
        public readonly IMemoryCacheService _cacheService;
        public readonly IInvoiceService _invoiceService;
        
        public readonly IMvxMessenger _messenger; 
        public readonly MvxSubscriptionToken _token; 
        
        public string TabTitle => UiStrings.invoices;
        public IMvxCommand NavBarRightActionCommand { get; set; }
        public string NavBarRightText { get; set; } = "Add New";
        public IMvxAsyncCommand<HkInvoice> InvoiceSelectedCommand { get; }
        public string Text { get; set; }
        public HkInvoice customerInvoice { get; set; }
        
        private MvxObservableCollection<HkInvoice> _invoices;
        
        /// <summary>
        /// When this flag is set and customerInvoice is not null, the selected invoice takes
        /// customerInvoice's task and customer before it is opened.
        /// </summary>
        public bool IsExistingInvoice = false;

        public InvoiceListViewModel(
            IMvxNavigationService navigationService,
            ITaskService taskService,
            IDialogService dialogService,
           
            IMemoryCacheService cacheService,
            IProfessionalService proService, 
            IInvoiceService invoiceService)
        {
            _navigationService = navigationService;
            _taskService = taskService;
            _invoiceService = invoiceService;
            _proService = proService;
            _dialogService = dialogService;
            _cacheService = cacheService;
            // Resolved directly from the MvvmCross IoC provider, unlike the other services, which
            // are injected.
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            
            Invoices = new MvxObservableCollection<HkInvoice>();
            InvoiceSelectedCommand = new MvxAsyncCommand<HkInvoice>(DoInvoiceSelected);
        }

        /// <summary>
        /// Sends a removal request with a single id. The item leaves Invoices, and GetTotals runs,
        /// only after the server call succeeds. On an exception, IsBusy is cleared, the error is
        /// logged and the item stays in the list.
        /// </summary>
        public async Task DeleteItem(HkInvoice item)
        {
            List<string> deleteInvoiceList = new List<string>();
            deleteInvoiceList.Add(item.Invoice.InvoiceId);

            var removeInvoiceRequestData = new RemoveInvoiceRequestData()
            {
                InvoiceIds = deleteInvoiceList
            };

            try
            {
                await _invoiceService.RemoveInvoice(removeInvoiceRequestData);
                InvokeOnMainThread(() => Invoices.Remove(item));
                GetTotals();
            }
            catch (Exception e)
            {
                IsBusy = false;
                Console.WriteLine(e);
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

        public abstract Task LoadInvoicesFromServer();

        /// <summary>
        /// Clears the list and resets the base paging NextId before loading. Without the reset,
        /// GetLoadMethod would continue from the last page instead of starting again from the
        /// first.
        /// </summary>
        public async Task RefreshInvoices()
        {
            this.Invoices.Clear();
            base.Paging.PagingInfo.NextId = "";
            
            await GetLoadMethod();
        }
        
        public abstract Task GetLoadMethod();

		/// <summary>
		/// Copies customer context onto the selected invoice when required, marks the view as
		/// navigating, and waits for the maintenance screen to close. The screen's result is
		/// ignored, and the list is reloaded from the server afterwards.
		/// </summary>
		private async Task DoInvoiceSelected(HkInvoice selectedInvoice)
		{
			if (customerInvoice != null && IsExistingInvoice)
			{
				selectedInvoice.Task = customerInvoice.Task;
				selectedInvoice.ProCustomer = customerInvoice.ProCustomer;
			}

			// When this view model sits inside a navigation bar with a parent, the flag is set
			// through the IBaseViewModel interface; otherwise it is set through the class
			// property.
			var navigationBarViewModel = this as INavigationBarViewModel;
			if (navigationBarViewModel?.ParentViewModel != null)
			{
				((IBaseViewModel)this).IsNavigating = true;
			}
			else
			{
				IsNavigating = true;
			}

			await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice, HkInvoice>(selectedInvoice);
            
			RefreshInvoices();
		}

        public abstract Task LoadInvoices();
        public static string Tag
        {
            get
            {
                return "task";
            }
        }
		public MvxNotifyTask RefreshNotifier { get; private set; }

		public MvxNotifyTask NextPageNotifier { get; private set; }

		/// <summary>
		/// Stores the notifier and raises its change, then returns the same task so it can be
		/// assigned and used in one step.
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
		/// Subclasses recompute their totals here; DeleteItem calls it after each successful
		/// removal.
		/// </summary>
		public abstract Task GetTotals();
	}
}
