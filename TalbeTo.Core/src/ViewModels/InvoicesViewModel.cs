/*
 * Shows a paged list of invoices filtered by one of three statuses: draft, sent or paid. Three
 * commands switch between the statuses. Each one sets the status string, calls RefreshInvoices and
 * restyles the tab flags, borders and heading. LoadInvoices, which GetLoadMethod returns, fetches
 * the totals first and then calls LoadInvoicesFromServer. That method picks the service call
 * matching the status, wraps each returned row with a shared delete command and hands the page to
 * the pager. A generation counter drops results from a load that a newer one has overtaken.
 * Refresh messages from the messenger can switch to the paid or sent tab, or reload the current
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using TalbeTo.Core.Resources;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Invoices;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using MvvmCross.Navigation;
using TalbeTo.Core.ViewModels.Base;
using LanlaRia.Core.Models.Professional;
using MvvmCross.ViewModels;
using IDialogService = LanlaRia.Core.Services.Interfaces.IDialogService;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using CyveVia.Core.Utils;
using CyveVia.Core.ViewModels.Base;
using IMemoryCacheService = LanlaRia.Core.Services.Interfaces.IMemoryCacheService;

namespace TalbeTo.Core.ViewModels
{
    public class InvoicesViewModel : InvoiceListViewModel<HkInvoice, HkInvoice>, Pager, INavigationBarViewModel
    {
        /// <summary>
        /// Selects the service call in LoadInvoicesFromServer. "draft" and "sent" match explicit
        /// cases. Any other value, including the ViewConstants.TaskOpen set in the constructor,
        /// falls through to the paid query.
        /// </summary>
        private string _status;
        /// <summary>
        /// Incremented at the start of every server load. A load whose captured value no longer
        /// matches when its results arrive discards them.
        /// </summary>
        private int _loadGeneration;

        public string TabTitle => UiStrings.invoices;

        /// <summary>
        /// The same literals the request methods assign to _status and LoadInvoicesFromServer
        /// switches on.
        /// </summary>
        public string StringDraft => "draft";
        public string StringSent => "sent";
        public string StringPaid => "paid";

        public IMvxViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Kept in a field because MvvmCross messenger subscriptions are dropped once their token
        /// is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _token;

        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public IMvxCommand ShowDraftCommand { get; }
        public IMvxCommand ShowSentCommand { get; }
        public IMvxCommand ShowPaidCommand { get; }

        public IMvxCommand AddInvoiceCommand { get; }

        public string ImageFileName => null;
        public string NavBarRightText { get; set; } = null;
        public string BadgeCounter => null;

        private string _listHeading = ViewConstants.InvoiceDraftHeading;
        private string _draftCount = "0";
        private string _sentCount = "0";
        private string _paidCount = "0";
        /// <summary>
        /// The draft flag starts true and every border starts set. The request methods then clear
        /// all borders except the active tab's.
        /// </summary>
        private bool _isDraft = true;
        private bool _isSent;
        private bool _isPaid;
        private string _draftbottomBorder = UiStrings.button_bottom_border;
        private string _sentbottomBorder = UiStrings.button_bottom_border;
        private string _paidbottomBorder = UiStrings.button_bottom_border;

        public InvoicesViewModel(
                IMvxNavigationService navigationService,
                ITaskService taskService,
                IDialogService dialogService,
                IMemoryCacheService cacheService,
                IProfessionalService proService,
                IInvoiceService invoiceService) :
            base(navigationService, taskService, dialogService, cacheService, proService, invoiceService)
        {
            _status = ViewConstants.TaskOpen;
            ShowDraftCommand = new MvxCommand(DoDraftRequest);
            ShowSentCommand = new MvxCommand(DoSentRequest);
            ShowPaidCommand = new MvxCommand(DoPaidRequest);

            EnablePaging(this, 10);
            AddInvoiceCommand = new MvxAsyncCommand(DoAddNewInvoice);

            // Only iOS gets the "Add New" nav-bar action. On other platforms NavBarRightText stays
            // null and NavBarRightActionCommand is never assigned.
            if (SharedAppSettings.Platform == CyveVia.Core.Constants.ViewConstants.IOS)
            {
                NavBarRightText = "Add New";
                NavBarRightActionCommand = new MvxAsyncCommand(DoAddNewInvoice);
            }

            // Messages of this type are routed to RefreshInvoiceList for as long as _token is
            // held.
            _token = _messenger.Subscribe<RefreshInvoicesListMessage>(RefreshInvoiceList);
        }

        /// <summary>
        /// Selects the draft tab, which sets _status before RefreshInvoices runs. Completes
        /// synchronously.
        /// </summary>
        public override Task Initialize()
        {
            // by default we show the available Draft invoices.
            DoDraftRequest();

            return Task.FromResult(0);
        }

        /// <summary>
        /// ParentViewModel must be a LandingViewModel. Its IsNavigating flag is set before the
        /// invoice editor opens with no invoice passed in.
        /// </summary>
        private async Task DoAddNewInvoice()
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice>();
        }

        /// <summary>
        /// A Data value equal to UiStrings.invoice_paid switches to the paid tab, and one equal to
        /// invoice_sent switches to the sent tab. Anything else, including null, reloads the
        /// current tab without changing _status.
        /// </summary>
        private void RefreshInvoiceList(RefreshInvoicesListMessage message)
        {
            if (message.Data != null && message.Data == UiStrings.invoice_paid)
            {
                DoPaidRequest();
            }
            else if (message.Data != null && message.Data == UiStrings.invoice_sent)
            {
                DoSentRequest();
            }
            else
            {
                RefreshInvoices();
            }
        }

        /// <summary>
        /// Same navigation precondition as DoAddNewInvoice. Passes the selected invoice into
        /// InvoiceMaintainViewModel and awaits an HkInvoice result from it.
        /// </summary>
        private async Task DoInvoiceSelected(HkInvoice selectedInvoice)
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            await _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice, HkInvoice>(selectedInvoice);
        }

        public string ListHeading
        {
            get => _listHeading;
            set
            {
                _listHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }

        public string DraftCount
        {
            get => _draftCount;
            set
            {
                _draftCount = value;
                RaisePropertyChanged(() => DraftCount);
            }
        }

        public string SentCount
        {
            get => _sentCount;
            set
            {
                _sentCount = value;
                RaisePropertyChanged(() => SentCount);
            }
        }

        public string PaidCount
        {
            get => _paidCount;
            set
            {
                _paidCount = value;
                RaisePropertyChanged(() => PaidCount);
            }
        }

        public bool IsDraft
        {
            get => _isDraft;
            set
            {
                _isDraft = value;
                RaisePropertyChanged(() => IsDraft);
            }
        }

        public bool IsSent
        {
            get => _isSent;
            set
            {
                _isSent = value;
                RaisePropertyChanged(() => IsSent);
            }
        }

        public bool IsPaid
        {
            get => _isPaid;
            set
            {
                _isPaid = value;
                RaisePropertyChanged(() => IsPaid);
            }
        }

        public string DraftBottomBorder
        {
            get => _draftbottomBorder;
            set
            {
                _draftbottomBorder = value;
                RaisePropertyChanged(() => DraftBottomBorder);
            }
        }

        public string SentBottomBorder
        {
            get => _sentbottomBorder;
            set
            {
                _sentbottomBorder = value;
                RaisePropertyChanged(() => SentBottomBorder);
            }
        }

        public string PaidBottomBorder
        {
            get => _paidbottomBorder;
            set
            {
                _paidbottomBorder = value;
                RaisePropertyChanged(() => PaidBottomBorder);
            }
        }

        /// <summary>
        /// _status is assigned before RefreshInvoices so the reload queries the new status.
        /// Afterwards exactly one of the flags and bottom borders is active.
        /// </summary>
        private void DoDraftRequest()
        {
            _status = "draft";
            RefreshInvoices();
            IsDraft = true;
            IsSent = false;
            IsPaid = false;
            DraftBottomBorder = UiStrings.button_bottom_border;
            SentBottomBorder = "";
            PaidBottomBorder = "";
            ListHeading = ViewConstants.InvoiceDraftHeading;
        }

        private void DoSentRequest()
        {
            _status = "sent";
            RefreshInvoices();
            IsDraft = false;
            IsSent = true;
            IsPaid = false;
            DraftBottomBorder = "";
            SentBottomBorder = UiStrings.button_bottom_border;
            PaidBottomBorder = "";
            ListHeading = ViewConstants.InvoiceSentHeading;
        }

        private void DoPaidRequest()
        {
            _status = "paid";
            RefreshInvoices();
            IsDraft = false;
            IsPaid = true;
            IsSent = false;
            DraftBottomBorder = "";
            SentBottomBorder = "";
            PaidBottomBorder = UiStrings.button_bottom_border;
            ListHeading = ViewConstants.InvoicePaidHeading;
        }

        /// <summary>
        /// Reads the ProId that login cached under Keys.ProId and converts the three server counts
        /// to strings for the tab badges. Exceptions propagate to the caller; LoadInvoices catches
        /// them.
        /// </summary>
        public override async Task GetTotals()
        {
            var proId = _cacheService.Get<string>(Keys.ProId); //ElsaRia Api ID for this business
            var countTotal = await _proService.GetTotals(proId);
            DraftCount = countTotal.Message.InvoiceDraftCount.ToString();
            SentCount = countTotal.Message.InvoiceSendCount.ToString();
            PaidCount = countTotal.Message.InvoicePaidCount.ToString();
        }

        /// <summary>
        /// The navigation parameter is ignored.
        /// </summary>
        public override void Prepare(HkInvoice parameter)
        {
        }

        public override async Task LoadInvoicesFromServer()
        {
            // Captured before the first await, so a later call that increments the counter marks
            // this load as stale.
            var generation = ++_loadGeneration;
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId); //ElsaRia Api ID for this business

                DefaultResponseData<GetInvoicesResponseData> results = null;
                // Each branch sends the same request shape, the cached ProId plus the pager's
                // current PagingInfo; only the endpoint differs.
                switch (_status)
                {
                    case "draft":
                        results = await _invoiceService.GetDraftInvoices(new GetInvoiceRequestData()
                        {
                            ProId = proId,
                            PagingInfo = Paging.PagingInfo
                        });
                        break;
                    case "sent":
                        results = await _invoiceService.GetSentInvoices(new GetInvoiceRequestData()
                        {
                            ProId = proId,
                            PagingInfo = Paging.PagingInfo
                        });
                        break;
                    default:
                        results = await _invoiceService.GetPaidInvoices(new GetInvoiceRequestData()
                        {
                            ProId = proId,
                            PagingInfo = Paging.PagingInfo
                        });
                        break;
                }

                var deleteCommand = new MvxAsyncCommand<HkInvoice>(DeleteItem);
                // The typed range variable casts each element to ElsaRiaInvoice. A mismatched
                // element throws, and the catch below handles it. Every row shares the same delete
                // command instance.
                List<HkInvoice> invoiceList = (from ElsaRiaInvoice result in results.Message.Invoices select new HkInvoice(result, deleteCommand)).ToList();
                // NextId from the response is handed to the pager so the next page request
                // continues from there.
                // A later load (tab switch, refresh) replaces this one.
                if (generation != _loadGeneration)
                {
                    return;
                }
                // Passes the Invoices collection, the new rows and the next id into the pager,
                // which updates the displayed items.
                Paging.UpdateViewItems(Invoices, invoiceList, results.Message.NextId);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Supplies LoadInvoices as the load routine, so totals are refreshed together with each
        /// list load.
        /// </summary>
        public override Task GetLoadMethod()
        {
            return LoadInvoices();
        }

        /// <summary>
        /// Totals are awaited first, but their failure is swallowed so the invoice list still
        /// loads.
        /// </summary>
        public override async Task LoadInvoices()
        {    
            try
            {
                await GetTotals();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            await LoadInvoicesFromServer();
        }
    }
}
