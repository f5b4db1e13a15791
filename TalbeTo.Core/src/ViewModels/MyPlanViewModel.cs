/*
 * Runs a plan-management screen and a selectable plan card. On construction the screen starts
 * several server loads without awaiting them: the last year of transactions, the saved card, the
 * subscription state, the paid plans and a Braintree client token. Each of the first three sets
 * its own loaded flag, then reveals the page and clears IsBusy once a certain pair of flags is
 * set. SetPlanType turns the current and pending plan codes into the flags and labels the view
 * binds to. Cancelling switches the profile to FREEMIUM, and an UpgradePlanMessage reruns the
 * three loads.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using LanlaRia.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalbeTo.Core.ViewModels.Base;
using System;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.ViewModels;
using CyveVia.Core.Resources;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Constants;
using TalbeTo.Core.Constants;
using System.Windows.Input;
using MvvmCross.UI;
using TalbeTo.Core.ViewModels.SignUp;
using MvvmCross.Plugin.Messenger;
using TalbeTo.Core.Messages;
using Plugin.SecureStorage;
using ViewConstants = TalbeTo.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels
{
    /// <summary>
    /// Screen state for the signed-in professional's plan. It binds to the fields below and shares
    /// one PaymentDetailRequestData between downgrading and the billing-address flow.
    /// </summary>
    public class MyPlanViewModel : BaseSideMenuViewModel, INavigationBarViewModel, INavigateBackViewModel
    {
        private readonly IPaymentService _paymentService;
        private readonly IProfessionalService _proService;
        private readonly IDialogService _dialogService;
        public readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _token;
        private DefaultResponseData<GetPaymentDetailsResponseData> _paymentDetails;
        public DefaultResponseData<SubscriptionInfoData> _subscriptionInfo;
        /// <summary>
        /// These flags are set when the matching load returns and are never cleared. On a reload
        /// from DoUpgradePlan, the first load to finish already finds them set.
        /// </summary>
        private bool IsTransactionHistoryLoaded;
        private bool IsCardDetailsLoaded;
        private bool IsSubscriptionInfoLoaded;
        private readonly string _userId;
        /// <summary>
        /// Filled by LoadPlans only when the server returns at least one plan, otherwise left
        /// unset. DoUpgradePlanCommand passes it on as it is.
        /// </summary>
        private List<PaymentPlanData> premiumPlans;

        private bool _isStatusPending;
        private bool _isNotStatusPending;
        private PaymentDetailRequestData _paymentDetailRequest;
        private bool _isFreemiumVisible;
        private bool _isPremiumVisible;
        private bool _pageInitialVisibility;
        private bool _isSubscriptionHistoryVisible;
        private string _futureMonthlyYearlyLabel;
        private string _monthlyYearlyLabel;
        private bool _isPremiumPending;
        private bool _isFreemiumPending;


        public string TabTitle => "My Plan";
        public string NavBarRightText { get; set; } = null;
        public string ImageFileName => null;
        public string BadgeCounter => null;

        public IMvxAsyncCommand NavigateBackCommand { get; set; }
        public IMvxViewModel ParentViewModel { get; set; }

        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public IMvxAsyncCommand CancelPlanCommand { get; set; }
        public IMvxAsyncCommand<HkSubscriptionHistory> ViewPdfCommand { get; set; }
        public IMvxAsyncCommand UpgradePlanCommand { get; set; }

        private string _currentPlanStatusDescription = string.Empty;
        private string _futurePlanStatus = string.Empty;
        private MvxObservableCollection<HkSubscriptionHistory> _subscriptionHistoryList = new MvxObservableCollection<HkSubscriptionHistory>();
        private string _braintreeToken = string.Empty;
        private string _cardHolderName = string.Empty;
        private string _premiumText = string.Empty;
        private string _maskedCardNumber = string.Empty;

        public MyPlanViewModel(IMvxNavigationService navigationService,
                                      IMemoryCacheService cacheService,
                                      IDialogService dialogService,
                                      IPaymentService paymentService,
                                      IProfessionalService proService,
                                      IMvxMessenger messenger)
                                      : base(navigationService, cacheService, dialogService)
        {
            _messenger = messenger;
            _paymentService = paymentService;
            _proService = proService;
            _dialogService = dialogService;
            // Read once here. The history and card requests send this id, while the subscription
            // and downgrade calls use ProId instead.
            _userId = _cacheService.Get<string>(Keys.UserId); 

            NavigateBackCommand = new MvxAsyncCommand(async () =>
            {
                if (!IsBusy)
                {
                    await NavigationService.Close(this);
                }
            });

            ViewPdfCommand = new MvxAsyncCommand<HkSubscriptionHistory>(DoViewPdfCommand);
            CancelPlanCommand = new MvxAsyncCommand(DoCancelPlan);
            UpgradePlanCommand = new MvxAsyncCommand(DoUpgradePlanCommand);
            // These calls are not awaited, so they run side by side and can finish in any order.
            // The loaded flags, not call order, decide when the page appears.
            LoadTransactionHistoryFromServer();
            LoadCardHolderInfo();
            GetSubscriptionInfo();

            LoadPlans();

            _paymentDetailRequest = new PaymentDetailRequestData();
            LoadBraintreeToken();

            HandleBraintreeResultCommand = new MvxAsyncCommand<Tuple<string, Exception>>(HandleBraintreeResult);

            // Marks the screen busy. The load methods clear this once their required pair of
            // loaded flags is set.
            IsBusy = true;

            // The MvvmCross messenger drops a subscription once its token is garbage collected.
            // Keeping the token in a field keeps the upgrade handler alive as long as this view
            // model.
            _token = _messenger.Subscribe<TalbeTo.Core.Messages.UpgradePlanMessage>(DoUpgradePlan);

        }

        /// <summary>
        /// Only shows the confirmation dialog and awaits nothing. The callbacks passed are null and
        /// CancelConfirmed, and CancelConfirmed does the actual downgrade.
        /// </summary>
        private async Task DoCancelPlan()
        {
            _dialogService.AlertWithCallBackAndTwoButtons("Cancel Premium Plan",
                    "Do you want to cancel your ElsaRia PREMIUM Plan",  "Cancel", "YES", null, CancelConfirmed);

        }

        /// <summary>
        /// Hides the page and shows busy, then starts DowngradePlan without awaiting it.
        /// DowngradePlan makes the page visible and clears busy again when the server reports
        /// success.
        /// </summary>
        private void CancelConfirmed()
        {
            IsBusy = true;
            PageInitialVisibility = false;
            DowngradePlan();
            this.RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Fetches the subscription state for ProId and applies it through SetPlanType. Any status
        /// other than STATUS_OK throws.
        /// </summary>
        private async Task GetSubscriptionInfo()
        {
            _subscriptionInfo = await _paymentService.GetSubscriptionInfo(ProId);
            IsSubscriptionInfoLoaded = true;
            if (_subscriptionInfo.Status == ResponseStatus.STATUS_OK)
            {
                SetPlanType(_subscriptionInfo.Message.CurrentPlan, _subscriptionInfo.Message.PendingPlan);

                // The billing end date is formatted as full month name, two-digit day and
                // four-digit year. When there is no end date, the description is not reset, so
                // earlier text stays.
                if (_subscriptionInfo.Message.CurrentPlanBillingEndDate != null)
                {
                    CurrentPlanStatusDescription = "Your PREMIUM plan was successfully cancelled and your benefits will run until: " + _subscriptionInfo.Message.CurrentPlanBillingEndDate?.ToString("MMMM dd, yyyy");
                }

                // IsSubscriptionInfoLoaded was just set, so in effect this waits only for the card
                // details.
                if (IsSubscriptionInfoLoaded && IsCardDetailsLoaded)
                {
                    PageInitialVisibility = true;
                    IsBusy = false;
                }

            }
            else
            {
                throw new Exception("Invalid response status " + _subscriptionInfo.Status);
            }
        }

        

        /// <summary>
        /// Clears the list first so a rerun from DoUpgradePlan replaces entries instead of
        /// appending. It then requests a window from one year ago up to now and wraps each returned
        /// transaction for display.
        /// </summary>
        public async Task LoadTransactionHistoryFromServer()
        {
            SubscriptionHistoryList.Clear();

            var data = new GetTransactionHistoryRequestData();

            data.UserId = _userId;
            data.ToDate = DateTime.Now;
            data.FromDate = DateTime.Now.AddYears(-1);

            var result = await _paymentService.GetTransactionHistory(data);
            IsTransactionHistoryLoaded = true;
            foreach (var transaction in result.Message.Transactions)
            {
                SubscriptionHistoryList.Add(new HkSubscriptionHistory(transaction));
            }
            RaisePropertyChanged(() => SubscriptionHistoryList);

            // The history section shows when the premium block is visible or at least one
            // transaction came back. IsPremiumVisible only reflects the plan if subscription info
            // has already arrived.
            IsSubscriptionHistoryVisible = IsPremiumVisible || SubscriptionHistoryList.Count>0;

            if (IsSubscriptionInfoLoaded && IsCardDetailsLoaded)
            {
                PageInitialVisibility = true;
                IsBusy = false;
            }

        }

        /// <summary>
        /// Loads the saved card's holder name and masked number. Any exception, such as a missing
        /// payment method in the response, falls back to empty strings so the load still counts as
        /// done.
        /// </summary>
        public async Task LoadCardHolderInfo()
        {
            _paymentDetails = null;

            var data = new GetPaymentDetailsRequestData();
            data.UserId = _userId;
            try
            {
                _paymentDetails = await _paymentService.GetPaymentDetails(data);

                CardHolderName = _paymentDetails.Message.PaymentMethod.PaymentInfo.CardHolderName;
                MaskedCardNumber =  _paymentDetails.Message.PaymentMethod.MaskedNumber;
            }
            catch(Exception)
            {
                CardHolderName = "";
                MaskedCardNumber = "";
            }

            IsCardDetailsLoaded = true;
            // Raises change notifications for every bound property, not just the two card fields.
            this.RaiseAllPropertiesChanged();

            // This method waits for subscription info and transaction history. The other two
            // reveal paths wait for subscription info and card details.
            if (IsSubscriptionInfoLoaded && IsTransactionHistoryLoaded)
            {
                PageInitialVisibility = true;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reuses the shared request object: it sets the profile type to FREEMIUM and clears
        /// PaymentInfo before sending. Any status other than STATUS_OK throws.
        /// </summary>
        private async Task DowngradePlan()
        {
            PaymentDetailRequest.ProfileType = "FREEMIUM";
            PaymentDetailRequest.ProId = ProId;
            PaymentDetailRequest.PaymentInfo = null;

            var response = await _paymentService.UpdateProProfileType(PaymentDetailRequest);

            if (response.Status == ResponseStatus.STATUS_OK)
            {
                _messenger.Publish(new TalbeTo.Core.Messages.UpdateProfileMessage(this));
                // The profile type cached here comes from the subscription info fetched before
                // this call, because GetSubscriptionInfo only runs again on the next line.
                _cacheService.Set<string>(Keys.ProfileType, _subscriptionInfo.Message.CurrentPlan);
                await GetSubscriptionInfo();
                IsBusy = false;
                 PageInitialVisibility = true;
            }
            else
            {
                throw new Exception("Invalid response status " + response.Status);
            }
        }

        /// <summary>
        /// Messenger handler that hides the page, marks it busy and reruns the three reveal loads
        /// without awaiting them.
        /// </summary>
        private void DoUpgradePlan(UpgradePlanMessage message)
        {
            PageInitialVisibility = false;
            IsBusy = true;
            LoadTransactionHistoryFromServer();
            LoadCardHolderInfo();
            GetSubscriptionInfo();
        }

        
        public string CurrentPlanStatusDescription
        {
            get { return _currentPlanStatusDescription; }
            set
            {
                _currentPlanStatusDescription = value;
                RaisePropertyChanged(() => CurrentPlanStatusDescription);
            }
        }

        public string FuturePlanStatus
        {
            get { return _futurePlanStatus; }
            set
            {
                _futurePlanStatus = value;
                RaisePropertyChanged(() => FuturePlanStatus);
            }
        }

        public bool IsStatusPending
        {
            get { return _isStatusPending; }
            set
            {
                _isStatusPending = value;
                RaisePropertyChanged(() => IsStatusPending);
            }
        }

        public bool IsNotStatusPending
        {
            get { return _isNotStatusPending; }
            set
            {
                _isNotStatusPending = value;
                RaisePropertyChanged(() => IsNotStatusPending);
            }
        }

        /// <summary>
        /// Receives the Braintree outcome as a tuple: Item1 is the payment method nonce, Item2 is
        /// the error if any.
        /// </summary>
        public IMvxCommand<Tuple<string, Exception>> HandleBraintreeResultCommand { get; private set; }

        public string BraintreeToken
        {
            get { return _braintreeToken; }
            set
            {
                _braintreeToken = value;
                RaisePropertyChanged(() => BraintreeToken);
            }
        }


        /// <summary>
        /// Requests a Braintree client token and exposes it through BraintreeToken for the view to
        /// use.
        /// </summary>
        public async Task LoadBraintreeToken()
        {
            var result = await _paymentService.BraintreeTokenRequestAsync();
            BraintreeToken = result.Message.Token;
        }

        /// <summary>
        /// On error it shows an alert. Otherwise it stores the nonce and copies the billing address
        /// and holder name from the loaded card into the shared request, which needs both a loaded
        /// _paymentDetails and a non-null PaymentInfo. It opens the billing-address screen in both
        /// cases.
        /// </summary>
        private async Task HandleBraintreeResult(Tuple<string, Exception> result)
        {
            if (result.Item2 != null)
            {
                _dialogService.Alert("Saving Payment info failed", result.Item2.Message, "OK");
            }
            else
            {
                Nonce = result.Item1;
                PaymentDetailRequest.PaymentInfo.BillingAddress = _paymentDetails.Message.PaymentMethod.PaymentInfo.BillingAddress;
                PaymentDetailRequest.PaymentInfo.CardHolderName = _paymentDetails.Message.PaymentMethod.PaymentInfo.CardHolderName;
            }

            await NavigateToBillingAddress();
        }

        /// <summary>
        /// Opens the billing-address screen with the shared request and waits for its result. Only
        /// a non-null result resets IsNavigating and reloads the card details under busy.
        /// </summary>
        public async Task NavigateToBillingAddress()
        {
            IsNavigating = true;
            var data = await NavigationService.Navigate<BillingAddressViewModel, HkPaymentDetail, HkPaymentDetail>(new HkPaymentDetail(_paymentDetailRequest, false));
            if (data !=null)
            {
                IsNavigating = false;
                IsBusy = true;
                await LoadCardHolderInfo();
                IsBusy = false;
            }
        }

        public PaymentDetailRequestData PaymentDetailRequest
        {
            get { return _paymentDetailRequest; }
            set
            {
                _paymentDetailRequest = value;
                RaisePropertyChanged(() => PaymentDetailRequest);
            }
        }

        /// <summary>
        /// Reads and writes straight through PaymentDetailRequest.PaymentInfo, so that object must
        /// exist when this is used.
        /// </summary>
        public string Nonce
        {
            get { return _paymentDetailRequest.PaymentInfo.PaymentMethodNonce; }
            set { _paymentDetailRequest.PaymentInfo.PaymentMethodNonce = value; }
        }

        /// <summary>
        /// Declared async void, so the constructor cannot await it. Both an empty plan list and any
        /// exception end in the same alert and leave premiumPlans unset.
        /// </summary>
        private async void LoadPlans()
        {
            try
            {
                DefaultResponseData<PaymentPlanResponseData> successResponse = await _paymentService.GetPaymentPlans();
                var plans = successResponse.Message.Plans;
                if (plans != null && plans.Count > 0)
                {
                    premiumPlans = plans;
                }
                else
                {
                    _dialogService.Alert("Unable to Load Data", "No Payment Plans found.", UiStrings.Ok);
                }
            }
            catch (Exception)
            {
                _dialogService.Alert("Unable to Load Data", "No Payment Plans found.", UiStrings.Ok);
            }

        }


        /// <summary>
        /// Opens the payment-detail screen with the loaded plans, passing true in the wrapper.
        /// </summary>
        private async Task DoUpgradePlanCommand()
        {
            IsNavigating = true;
            await NavigationService.Navigate<PaymentDetailViewModel, HkPaymentPlanData>(new HkPaymentPlanData(premiumPlans, true));
        }

        /// <summary>
        /// Opens the PDF screen for one history row, identified by its SubscriptionHistoryId.
        /// </summary>
        private async Task DoViewPdfCommand(HkSubscriptionHistory subsciptionHistory)
        {
            IsNavigating = true;
            await NavigationService.Navigate<SubscriptionHistoryPdfViewModel, String>(subsciptionHistory.SubscriptionHistoryId);
        }

        public MvxObservableCollection<HkSubscriptionHistory> SubscriptionHistoryList
        {
            get { return _subscriptionHistoryList; }
            set
            {
                _subscriptionHistoryList = value;
                RaisePropertyChanged(() => SubscriptionHistoryList);
            }
        }

        public string CardHolderName
        {
            get { return _cardHolderName; }
            set
            {
                _cardHolderName = value;
                RaisePropertyChanged(() => CardHolderName);
            }
        }

        public string PremiumText
        {
            get { return _premiumText; }
            set
            {
                _premiumText = value;
                RaisePropertyChanged(() => PremiumText);
            }
        }

        public string MaskedCardNumber
        {
            get { return _maskedCardNumber; }
            set
            {
                _maskedCardNumber = value;
                RaisePropertyChanged(() => MaskedCardNumber);
            }
        }

        public bool IsFreemiumVisible
        {
            get { return _isFreemiumVisible;}
            set
            {
                _isFreemiumVisible = value;
                RaisePropertyChanged(() => IsFreemiumVisible);
            }
        }
        public bool IsPremiumVisible
        {
            get { return _isPremiumVisible; }
            set
            {
                _isPremiumVisible = value;
                RaisePropertyChanged(() => IsPremiumVisible);
            }
        }

        public bool PageInitialVisibility
        {
            get { return _pageInitialVisibility; }
            set
            {
                _pageInitialVisibility = value;
                RaisePropertyChanged(() => PageInitialVisibility);
            }
        }

        public bool IsSubscriptionHistoryVisible
        {
            get { return _isSubscriptionHistoryVisible; }
            set
            {
                _isSubscriptionHistoryVisible = value;
                RaisePropertyChanged(() => IsSubscriptionHistoryVisible);
            }
        }

        public string FutureMonthlyYearlyLabel
        {
            get { return _futureMonthlyYearlyLabel; }
            set
            {
                _futureMonthlyYearlyLabel = value;
                RaisePropertyChanged(() => FutureMonthlyYearlyLabel);
            }
        }

        public string MonthlyYearlyLabel
        {
            get { return _monthlyYearlyLabel; }
            set
            {
                _monthlyYearlyLabel = value;
                RaisePropertyChanged(() => MonthlyYearlyLabel);
            }
        }

        public bool IsPremiumPending
        {
            get { return _isPremiumPending; }
            set
            {
                _isPremiumPending = value;
                RaisePropertyChanged(() => IsPremiumPending);
            }
        }

        public bool IsFreemiumPending
        {
            get { return _isFreemiumPending; }
            set
            {
                _isFreemiumPending = value;
                RaisePropertyChanged(() => IsFreemiumPending);
            }
        }


        /// <summary>
        /// Maps plan codes to view flags. All four status and visibility flags are reset first, so
        /// an unknown code leaves everything hidden and keeps the old labels. Example: current
        /// PREMIUM_MONTHLY with no pending plan gives IsNotStatusPending, IsPremiumVisible and
        /// label Monthly. Current PREMIUM_YEARLY with pending FREEMIUM gives IsStatusPending and
        /// IsFreemiumPending, with FuturePlanStatus set to FREEMIUM.
        /// </summary>
        private void SetPlanType(string currentPlanType, string futurePlanType)
        {
            IsPremiumVisible = false;
            IsFreemiumVisible = false;
            IsNotStatusPending = false;
            IsStatusPending = false;

            if (futurePlanType == null)
            {
                IsNotStatusPending = true;
                switch (currentPlanType)
                {
                    case "FREEMIUM":
                        IsFreemiumVisible = true;
                        IsPremiumVisible = false;
                        PremiumText = "FREEMIUM";
                        break;
                    case "PREMIUM_MONTHLY":
                        PremiumText = "PREMIUM";
                        MonthlyYearlyLabel = "Monthly";
                        IsFreemiumVisible = false;
                        IsPremiumVisible = true;
                        break;
                    case "PREMIUM_YEARLY":
                        PremiumText = "PREMIUM";
                        MonthlyYearlyLabel = "Yearly";
                        IsFreemiumVisible = false;
                        IsPremiumVisible = true;
                        break;

                }
            }
            else
            {
                IsNotStatusPending = false;
                IsStatusPending = true;

                switch (futurePlanType)
                {
                    case "FREEMIUM":
                        FuturePlanStatus = "FREEMIUM";
                        IsPremiumPending = false;
                        IsFreemiumPending = true;
                        break;
                    case "PREMIUM_MONTHLY":
                        FuturePlanStatus = "PREMIUM";
                        FutureMonthlyYearlyLabel = "Monthly";
                        IsPremiumPending = true;
                        IsFreemiumPending = false;
                        break;
                    case "PREMIUM_YEARLY":
                        FuturePlanStatus = "PREMIUM";
                        FutureMonthlyYearlyLabel = "Yearly";
                        IsPremiumPending = true;
                        IsFreemiumPending = false;
                        break;

                }

                // A pending paid plan equal to the current one is shown as not pending. Example:
                // PREMIUM_YEARLY for both shows the premium block labelled Yearly, while the
                // pending labels set above stay as they are.
                if (futurePlanType != "FREEMIUM" && futurePlanType == currentPlanType)
                {
                    IsStatusPending = false;
                    IsNotStatusPending = true;
                    IsPremiumVisible = true;

                    switch (currentPlanType)
                    {
                        case "PREMIUM_MONTHLY":
                            PremiumText = "PREMIUM";
                            MonthlyYearlyLabel = "Monthly";
                            break;
                        case "PREMIUM_YEARLY":
                            PremiumText = "PREMIUM";
                            MonthlyYearlyLabel = "Yearly";
                            break;

                    }
                }
            }
        }
    }

    




    /// <summary>
    /// One plan card in a plan list. Choosing it either saves FREEMIUM and goes to the landing
    /// screen, or opens payment details for a paid plan.
    /// </summary>
    public class PaymentPlanSubViewModel : SubViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IPaymentService _paymentService;
        private readonly IDialogService _dialogService;
        private readonly IMemoryCacheService _cacheService;

        /// <summary>
        /// Public field that the creator of the card must fill. SelectPlanCommand passes it to the
        /// payment-detail screen for paid plans.
        /// </summary>
        public List<PaymentPlanData> Plans;

        public enum PaymentPlanInterval
        {
            Monthly,
            Annually
        }

        public string SelectButtonLabel => TalbeTo.Core.Resources.UiStrings.SelectPlan;

        public string ProId { get; set; }
        public int PlanNumber { get; set; }
        public string Name { get; set; }
        public string CurrencySymbol { get; set; }
        /// <summary>
        /// Recomputed on every read from PaymentType, CurrencySymbol and Price. It raises no change
        /// notification of its own.
        /// </summary>
        public string Cost { get=> ViewConstants.GetPaymentPlanDescription(PaymentType, CurrencySymbol, Price); }
        public decimal Price { get; set; }
        public MvxColor Color { get; set; }
        public PaymentPlanType PaymentType { get; set; }
        public List<string> Benefits { get; set; }
        public IMvxCommand<string> SavePaymentDetailToServerCommand { get; private set; }


        public PaymentPlanSubViewModel(IMvxNavigationService navigationService,
                                       IPaymentService paymentService,
                                       IDialogService dialogService)
        {
            _navigationService = navigationService;
            _paymentService = paymentService;
            _dialogService = dialogService;
            // Taken from the IoC container instead of the constructor parameters.
            _cacheService = Mvx.IoCProvider.Resolve<IMemoryCacheService>();

            SavePaymentDetailToServerCommand = new MvxAsyncCommand<String>(SavePaymentDetailToServer);
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new command. For FREEMIUM, Execute starts the
        /// save without waiting for it, then caches the profile type and navigates to the landing
        /// screen at once. Any other plan type opens payment details with false in the wrapper.
        /// </summary>
        public ICommand SelectPlanCommand => new MvxAsyncCommand(async () =>
        {
            if (PaymentType == PaymentPlanType.FREEMIUM)
            {
                SavePaymentDetailToServerCommand.Execute(PaymentPlanType.FREEMIUM.ToString());
                _cacheService.Set<string>(Keys.ProfileType, "FREEMIUM");
                await _navigationService.Navigate<LandingViewModel>();
            }
            else if (PaymentType != PaymentPlanType.FREEMIUM)
            {
                await _navigationService.Navigate<PaymentDetailViewModel, HkPaymentPlanData>(new HkPaymentPlanData(Plans, false));
            }

        });

        /// <summary>
        /// Sends the chosen profile type for ProId. Exceptions are turned into an error response by
        /// the shared ApiClient and shown in an alert, and the response status of a successful call
        /// is not checked.
        /// </summary>
        private async Task SavePaymentDetailToServer(String proProfileType)
        {
            try
            {
                var paymentDetailRequest = new PaymentDetailRequestData(ProId, proProfileType);
                await _paymentService.UpdateProProfileType(paymentDetailRequest);
            }
            catch (Exception ex)
            {
                var errorResponse = LanlaRia.Core.Rest.ApiClient.Instance.HandleApiException(ex);
                _dialogService.Alert("Payment Info Saving Failed", errorResponse.GetFormattedString(), "OK");
            }
        }
    }
}
