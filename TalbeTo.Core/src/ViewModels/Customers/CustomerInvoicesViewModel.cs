/*
 * Shows a paged list of one customer's invoices, opened with an HkInvoice whose ProCustomer
 * identifies the customer. Prepare sets the heading and starts the first load. When the passed
 * invoice has a Task, the screen switches to choosing an existing invoice and loads drafts instead
 * of all invoices. Every load goes through LoadInvoicesFromServer, which wraps each returned
 * invoice with a shared delete command and hands the page to Paging together with the response's
 * NextId. A RefreshInvoicesListMessage reloads the list only when it reports a paid invoice, and
 * closing publishes refresh messages for the customer and task screens first.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Quotes;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Customers
{
    public class CustomerInvoicesViewModel : InvoiceListViewModel<HkInvoice, HkInvoice>, INavigationBarViewModel, Pager
    {
        /// <summary>
        /// Kept in a field so the messenger's subscription to RefreshInvoicesListMessage stays
        /// alive as long as this view model does.
        /// </summary>
        private readonly MvxSubscriptionToken _token;
        public IMvxCommand CloseViewCommand { get; set; }

        public string ImageFileName => "quote_icon_pink";
        public bool ShowNavBarRightActionImage => false;
        public string BadgeCounter { get => ""; }
        public bool ShowBadge { get => false; }

        private string _customerInvoicesHeading = Resources.UiStrings.invoices;
        public string CustomerInvoicesHeading
        {
            get => _customerInvoicesHeading;
            set
            {
                _customerInvoicesHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }
        
        private string _customerInvoicesStaticHeading = Resources.UiStrings.invoices;
        public string CustomerInvoicesStaticHeading
        {
            get => _customerInvoicesStaticHeading;
            set
            {
                _customerInvoicesStaticHeading = value;
                RaisePropertyChanged(() => CustomerInvoicesStaticHeading);
            }
        }
        private string _listHeading = Resources.UiStrings.tasks;

        public string ListHeading
        {
            get => _listHeading;
            set
            {
                _listHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }

        public CustomerInvoicesViewModel(IMvxNavigationService navigationService, ITaskService taskService,
            IDialogService dialogService, IMemoryCacheService cacheService, IProfessionalService proService, IInvoiceService invoiceService) :
            base(navigationService, taskService, dialogService, cacheService, proService, invoiceService)
        {
            // Registers this instance, which implements Pager, for paging. LoadInvoicesFromServer
            // relies on Paging for PagingInfo and UpdateViewItems.
            EnablePaging(this);
            
            CloseViewCommand = new MvxAsyncCommand(DoClose);
        
            _token = _messenger.Subscribe<RefreshInvoicesListMessage>(RefreshInvoiceList);
        }

        /// <summary>
        /// Data is compared with the localised paid-invoice text, so only that message triggers a
        /// refresh. A null Data or any other text is ignored.
        /// </summary>
        private void RefreshInvoiceList(RefreshInvoicesListMessage message)
        {
            if (message.Data != null && message.Data == Resources.UiStrings.invoice_paid)
            {
                RefreshInvoices();
            }
        }

        /// <summary>
        /// Both refresh messages are published before the view closes. This needs Prepare to have
        /// run, since customerInvoice.ProCustomer is read here.
        /// </summary>
        private async Task DoClose()
        {
            _messenger.Publish(new RefreshCustomerMessage(sender: this, customerInvoice.ProCustomer));
            _messenger.Publish(new RefreshTaskMessage(sender: this));
            await _navigationService.Close(this);
        }
        
        /// <summary>
        /// Needs a non-null parameter with ProCustomer set. The heading becomes the full name
        /// (FirstName "A" and LastName "B" give "A B") unless Task is set; in that case the heading
        /// is overwritten and IsExistingInvoice is turned on. The load is started without awaiting
        /// because Prepare is synchronous.
        /// </summary>
        public override void Prepare(HkInvoice parameter)
        {
            customerInvoice = parameter;

            CustomerInvoicesHeading = customerInvoice.ProCustomer.FirstName + " " + customerInvoice.ProCustomer.LastName;
            CustomerInvoicesStaticHeading = Resources.UiStrings.invoices;

            if (customerInvoice.Task != null)
            {
                CustomerInvoicesHeading = "Choose Existing Invoice";
                IsExistingInvoice = true;
            }
            
            LoadInvoicesFromServer();
        }

        public IMvxViewModel ParentViewModel { get; set; }
        IMvxAsyncCommand INavigationBarViewModel.NavBarRightActionCommand { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
   
        /// <summary>
        /// GetLoadMethod and LoadInvoices both end in LoadInvoicesFromServer, so every load uses
        /// the current Paging.PagingInfo.
        /// </summary>
        public override Task GetLoadMethod()
        {
            return LoadInvoices();
        }
        
        public override async Task LoadInvoices()
        {
            await LoadInvoicesFromServer();
        }

        public override async Task LoadInvoicesFromServer()
        {
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);
                DefaultResponseData<GetInvoicesResponseData> loadedInvoiceList;
                // A linked task means an invoice is being picked for it, so only draft invoices
                // are requested; otherwise all of the customer's invoices are. Both requests carry
                // the same customer, pro id and paging info.
                if (customerInvoice.Task != null)
                {
                    loadedInvoiceList = await _invoiceService.GetConsumerDraftInvoices(new GetConsumerInvoicesRequestData
                        { ConsumerId = customerInvoice.ProCustomer.ConsumerId, ProId = proId, PagingInfo = Paging.PagingInfo });
                }
                else
                {
                    loadedInvoiceList = await _invoiceService.GetConsumerInvoices(new GetConsumerInvoicesRequestData
                        { ConsumerId = customerInvoice.ProCustomer.ConsumerId, ProId = proId, PagingInfo = Paging.PagingInfo });
                }

                var invoiceList = new System.Collections.Generic.List<HkInvoice>();
                // One delete command is created per load and shared by every invoice in the page.
                var deleteCommand = new MvxAsyncCommand<HkInvoice>(DeleteItem);
                foreach (var loadedInvoice in loadedInvoiceList.Message.Invoices)
                {
                    invoiceList.Add(new HkInvoice(loadedInvoice, deleteCommand));
                }

                // Hands this page and the response's NextId to Paging, which decides how Invoices
                // is updated.
                Paging.UpdateViewItems(Invoices, invoiceList, loadedInvoiceList.Message.NextId);
                RaisePropertyChanged(() => Invoices);
            }
            catch (System.Exception e)
            {
                // Any failure is only written to the console, so a failed fetch leaves Invoices as
                // it was.
                System.Console.WriteLine(e);
            }
        }

        public override Task GetTotals()
        {
            throw new System.NotImplementedException();
        }
    }
}
