/*
 * Drives a three-tab quote list (received, sent, accepted) backed by paged server loads. A tab
 * command stores the server status string in _status, sets the tab flags, border strings and
 * heading, and starts RefreshQuotes. RefreshQuotes bumps a generation counter, empties the list,
 * clears the paging cursor and then fetches the totals and one page of quotes together.
 * LoadQuotesFromServer wraps each returned quote in an HkQuote whose delete, remove, undo and
 * update commands call back into this view model, so row actions edit the shared Quotes collection
 * and IndexOfItem. A RefreshQuoteListMessage from the messenger reloads the current tab or
 * switches to the sent tab.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Interfaces;
using TalbeTo.Core.ViewModels.Services;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace TalbeTo.Core.ViewModels.Quotes
{
    public class QuotesViewModel : BaseSideMenuViewModel, Pager, INavigationBarViewModel, IUndoActionInterface<HkQuote>, INavigateBackViewModel
    {
        string _status;
        public readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        public readonly IQuoteService _quoteService;
        public readonly IProfessionalService _proService;
        public readonly IMemoryCacheService _cacheService;
        public readonly IMvxMessenger _messenger;
        /// <summary>
        /// Kept for the view model's lifetime because MvvmCross messenger subscriptions are weak by
        /// default and end once the token is collected.
        /// </summary>
        readonly MvxSubscriptionToken _token;
        /// <summary>
        /// Position recorded by the latest RemoveItem; only one is kept, so after two removes an
        /// undo uses the second position.
        /// </summary>
        private int IndexOfItem;
        /// <summary>
        /// Raised by RefreshQuotes; a load that started under an older value discards its results.
        /// </summary>
        private int _loadGeneration;

        public string StringReceived => "RECEIVED";
        public string StringSent => "SENT";
        public string StringAccepted => "ACCEPTED";

        public IMvxAsyncCommand NavigateBackCommand { get; set; }

        public IMvxViewModel ParentViewModel { get; set; }

        public IMvxCommand ShowReceivedCommand { get; }
        public IMvxCommand ShowSentCommand { get; }
        public IMvxCommand ShowAcceptedCommand { get; }

        public string TabTitle => "Quotes";

        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public string NavBarRightText { get; set; } = null;

        public IMvxAsyncCommand<HkQuote> QuoteSelectedCommand { get; }

        MvxObservableCollection<HkQuote> _quotes;
        public MvxObservableCollection<HkQuote> Quotes
        {
            get { return _quotes; }
            set
            {
                _quotes = value;
                RaisePropertyChanged(() => Quotes);
            }
        }

        private string _listHeading = "Quotes";
        private string _receivedCount = "0";
        private string _sentCount = "0";
        private string _acceptedCount = "0";
        private string _badgeCounter = null;

        bool _isReceived = true;
        bool _isSent = false;
        bool _isAccepted = false;

        string _receivedBottomBorder = Resources.UiStrings.button_bottom_border;
        string _sentBottomBorder = Resources.UiStrings.button_bottom_border;
        string _acceptedBottomBorder = Resources.UiStrings.button_bottom_border;

        public QuotesViewModel(IMvxNavigationService navigationService, IMemoryCacheService cacheService, IDialogService dialogService, IPaymentService paymentService, IProfessionalService proService, IMvxMessenger messenger, IQuoteService quoteService)
                : base(navigationService, cacheService, dialogService)
        {
            _navigationService = navigationService;
            _proService = proService;
            _dialogService = dialogService;
            _cacheService = cacheService;
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _quoteService = quoteService;
            Quotes = new MvxObservableCollection<HkQuote>();
            QuoteSelectedCommand = new MvxAsyncCommand<HkQuote>(DoQuoteSelected);
            // DoReceivedRequest, called from Initialize, replaces this with REQUESTED.
            _status = "RECEIVED";

            NavigateBackCommand = new MvxAsyncCommand(async () => await _navigationService.Close(this));

            ShowReceivedCommand = new MvxCommand(DoReceivedRequest);
            ShowSentCommand = new MvxCommand(DoSentRequest);
            ShowAcceptedCommand = new MvxCommand(DoAcceptedRequest);

            NavBarRightActionCommand = new MvxAsyncCommand(DoRightAction);

            EnablePaging(this, 10);
            // The handler also receives the "updated" message that this view model publishes
            // itself in DoQuoteSelected.
            _token = _messenger.Subscribe<RefreshQuoteListMessage>(RefreshQuoteList);
        }

        /// <summary>
        /// Acts the same as tapping the received tab.
        /// </summary>
        public async Task DoRightAction()
        {
            DoReceivedRequest();
        }

       

        /// <summary>
        /// Deletes the quote on the server and, only on STATUS_OK, removes the row on the main
        /// thread and fetches the tab counts again. Any other status leaves the list untouched, and
        /// exceptions are logged and clear IsBusy instead of propagating.
        /// </summary>
        async Task UpdateQuoteWithDeleteProStatus(HkQuote item)
        {
            try
            {

                var result = await _quoteService.DeleteQuote(item.ElsaRiaQuote.Quote.QuoteId);
                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    InvokeOnMainThread(() => Quotes.Remove(item));
                    await GetTotals();
                }
            }
            catch (Exception ex)
            {   
                IsBusy = false;
                System.Console.WriteLine(ex);
            }
        }

        public async Task DeleteItem(HkQuote item)
        {
            await UpdateQuoteWithDeleteProStatus(item);
        }

        public async Task RemoveItem(HkQuote item)
        {
            // The index has to be read before Remove, because afterwards IndexOf would return -1
            // for this item.
            IndexOfItem = Quotes.IndexOf(item);
            InvokeOnMainThread(() => Quotes.Remove(item));
        }

        public async Task UndoRemoveItem(HkQuote item)
        {
            // Reinserts at the index saved by the last RemoveItem call, or at the end if the list has since shrunk.
            InvokeOnMainThread(() => Quotes.Insert(Math.Min(IndexOfItem, Quotes.Count), item));
            RaisePropertyChanged(() => Quotes);
        }

        /// <summary>
        /// Takes the same path as DeleteItem, so a row's update-server action also deletes the
        /// quote on the server.
        /// </summary>
        public async Task UpdateServer(HkQuote item)
        {
            await UpdateQuoteWithDeleteProStatus(item);
        }

        /// <summary>
        /// "sent" switches to the Sent tab. Any other payload, including "updated" from
        /// DoQuoteSelected, clears the list and reloads the current status.
        /// </summary>
        void RefreshQuoteList(RefreshQuoteListMessage message)
        {
            // Null messages are ignored.
            if (message != null)
            {
                switch (message._data)
                {
                    case "sent":
                        DoSentRequest();
                        break;
                    default:
                        RefreshQuotes();
                        break;
                }
            }
        }

        #region overrides

        public override Task Initialize()
        {
            // Loading starts on the received tab, and the returned task completes without waiting
            // for that load.
            DoReceivedRequest();
            return Task.FromResult(0);
        }

        private async Task DoQuoteSelected(HkQuote selectedQuote)
        {
            IsNavigating = true;
            // Marking as viewed is only requested for unviewed quotes, and that call is not
            // awaited before navigating.
            if (!selectedQuote.IsViewed)
            {
                _quoteService.UpdateQuoteViewedStatus(selectedQuote.ElsaRiaQuote.Quote.QuoteId); 
            }
            // This reaches the default branch of RefreshQuoteList, so the current tab's list and
            // totals are fetched again while the detail page opens.
            _messenger.Publish(new RefreshQuoteListMessage(this, "updated"));
            await _navigationService.Navigate<QuoteViewEditViewModel, HkQuote>(selectedQuote);
        }

        #endregion

        #region Properties

        public string ListHeading
        {
            get => _listHeading;
            set
            {
                _listHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }

        public string ReceivedCount
        {
            get => _receivedCount;
            set
            {
                _receivedCount = value;
                RaisePropertyChanged(() => ReceivedCount);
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

        public string AcceptedCount
        {
            get => _acceptedCount;
            set
            {
                _acceptedCount = value;
                RaisePropertyChanged(() => AcceptedCount);
            }
        }

        public string BadgeCounter
        {
            get => _badgeCounter;
            set
            {
                _badgeCounter = value;
                RaisePropertyChanged(() => BadgeCounter);
            }
        }

        public bool IsReceived
        {
            get => _isReceived ;
            set
            {
                _isReceived = value;
                RaisePropertyChanged(() => IsReceived);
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

        public bool IsAccepted
        {
            get => _isAccepted ;
            set
            {
                _isAccepted = value;
                RaisePropertyChanged(() => IsAccepted);
            }
        }

        public string ReceivedBottomBorder
        {
            get => _receivedBottomBorder;
            set
            {
                _receivedBottomBorder = value;
                RaisePropertyChanged(() => ReceivedBottomBorder);
            }
        }

        public string SentBottomBorder
        {
            get => _sentBottomBorder;
            set
            {
                _sentBottomBorder = value;
                RaisePropertyChanged(() => SentBottomBorder);
            }
        }

        public string AcceptedBottomBorder
        {
            get => _acceptedBottomBorder;
            set
            {
                _acceptedBottomBorder = value;
                RaisePropertyChanged(() => AcceptedBottomBorder);
            }
        }

        public string ImageFileName => "quote_icon_pink";


        #endregion

        #region Requests

        void DoReceivedRequest()
        {
            // REQUESTED is the server status for the received tab. RefreshQuotes is not awaited:
            // it clears the list and the paging cursor right away, and the flag and border updates
            // below run while the load is still pending.
            _status = "REQUESTED";
            RefreshQuotes();
            IsReceived = true;
            IsSent = false;
            IsAccepted = false;
            ReceivedBottomBorder = Resources.UiStrings.button_bottom_border;
            SentBottomBorder = string.Empty;
            AcceptedBottomBorder = string.Empty;
            ListHeading = "QUOTES RECEIVED";
        }

        void DoSentRequest()
        {
            // QUOTED is the status whose rows HkQuote.Date shows with the sent date instead of the
            // requested date.
            _status = "QUOTED";
            RefreshQuotes();
            IsReceived = false;
            IsSent = true;
            IsAccepted = false;
            ReceivedBottomBorder = string.Empty;
            SentBottomBorder = Resources.UiStrings.button_bottom_border;
            AcceptedBottomBorder = string.Empty;
            ListHeading = "QUOTES SENT";
        }

        void DoAcceptedRequest()
        {
            // Follows the same pattern as the other tabs; only the active tab keeps the
            // bottom-border string and the others get empty strings.
            _status = "ACCEPTED";
            RefreshQuotes();
            IsReceived = false;
            IsAccepted = true;
            IsSent = false;
            ReceivedBottomBorder = string.Empty;
            SentBottomBorder = string.Empty;
            AcceptedBottomBorder = Resources.UiStrings.button_bottom_border;
            ListHeading = "QUOTES ACCEPTED";
        }

        /// <summary>
        /// Reads the pro id from the cache and writes all three tab counts as strings; nothing here
        /// catches errors.
        /// </summary>
        public async Task GetTotals()
        {
            var proId = _cacheService.Get<string>(Keys.ProId);
            var countTotal = await _proService.GetTotals(proId);
            ReceivedCount = countTotal.Message.QuoteReceivedCount.ToString();
            SentCount = countTotal.Message.QuoteQuotedCount.ToString();
            AcceptedCount = countTotal.Message.QuoteAcceptedCount.ToString();

            int newQuotesReceived = countTotal.Message.QuoteReceivedNotViewedCount;

            // The unviewed received count drives the badge: 0 clears it to null, 1 to 8 show the
            // number, and 9 or more show "9+", so both 9 and 12 give "9+". A negative count would
            // fall into the n < 9 branch and show as its number.
            switch (newQuotesReceived)
            {
                case 0:
                    BadgeCounter = null;
                    break;
                case int n when n < 9:
                    BadgeCounter = countTotal.Message.QuoteReceivedNotViewedCount.ToString();
                    break;
                case int n when n >= 9:
                    BadgeCounter = "9+";
                    break;
            }

        }


        #endregion


        public async Task LoadQuotesFromServer()
        {
            IsBusy = true;
            // Captured before the awaited request so the check below can tell whether
            // RefreshQuotes ran in the meantime. For example, a received load started at
            // generation 3 is dropped if switching to the sent tab raised the counter to 4.
            var generation = _loadGeneration;
            try
            {
                var proId = _cacheService.Get<string>(Keys.ProId);
                // One set of commands is created per load and shared by every row built from that
                // page.
                var deleteCommand = new MvxAsyncCommand<HkQuote>(DeleteItem);
                var removeItemCommand = new MvxAsyncCommand<HkQuote>(RemoveItem);
                var undoRemoveItemCommand = new MvxAsyncCommand<HkQuote>(UndoRemoveItem);
                var updateServerCommand = new MvxAsyncCommand<HkQuote>(UpdateServer);

                var pagingResults = await _quoteService.GetQuotesForStatus(new GetQuotesForStatusRequestData
                {
                    ProId = proId,
                    Status = _status,
                    PagingInfo = Paging.PagingInfo
                });

                // A non-OK status or a stale generation leaves Quotes unchanged but still clears
                // IsBusy below.
                if (pagingResults.Status == ResponseStatus.STATUS_OK && generation == _loadGeneration)
                {
                    HkQuote fromServerItem;

                    var items = new List<HkQuote>();

                    foreach (var item in pagingResults.Message.Quotes)
                    {
                        fromServerItem = new HkQuote(item, deleteCommand, removeItemCommand, undoRemoveItemCommand, updateServerCommand);
                        items.Add(fromServerItem);
                    }

                    // The response's NextId goes to the paging helper along with the new rows;
                    // RefreshQuotes clears PagingInfo.NextId again when a tab is reloaded.
                    Paging.UpdateViewItems(Quotes, items, pagingResults.Message.NextId);
                }
                IsBusy = false;

            }
            catch (Exception e)
            {
                IsBusy = false;
                System.Console.WriteLine(e);
            }


        }

        /// <summary>
        /// RefreshQuotes calls this to load both the totals and the current page.
        /// </summary>
        public Task GetLoadMethod()
        {
            return LoadQuotes();
        }

        /// <summary>
        /// The new modifier hides any inherited static Tag.
        /// </summary>
        static public new string Tag => "task";

        /// <summary>
        /// Totals and the page load run side by side, and this task completes when both have
        /// finished. A totals failure surfaces through the returned task.
        /// </summary>
        public async Task LoadQuotes()
        {
            await Task.WhenAll(GetTotals(), LoadQuotesFromServer());
        }
   

        public async Task RefreshQuotes()
        {
            // The counter goes up before the list is cleared, so any load still in flight sees a
            // mismatch and drops its stale page instead of appending it to the emptied list.
            _loadGeneration++;
            Quotes.Clear();
            // NextId is cleared so the next request does not carry the cursor left over from the
            // previous tab or page.
            Paging.PagingInfo.NextId = "";
            await GetLoadMethod();
        }
        #region getters/setters

        public MvxNotifyTask RefreshNotifier { get; private set; }
        public MvxNotifyTask NextPageNotifier { get; private set; }

        /// <summary>
        /// Stores the task, notifies bindings and returns the same task, so a caller can set it and
        /// use it in one expression.
        /// </summary>
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(() => RefreshNotifier);
            return RefreshNotifier;
        }

        /// <summary>
        /// Works the same way as SetRefreshNotifier, for the next-page task.
        /// </summary>
        public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
        {
            NextPageNotifier = task;
            RaisePropertyChanged(() => NextPageNotifier);
            return NextPageNotifier;
        }

        #endregion
    }
}
