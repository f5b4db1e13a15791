/*
 * Drives the plan-selection step of sign-up or of a plan change. The user picks a monthly or
 * yearly premium plan, supplies a payment method through Braintree, and moves on to the billing
 * address screen. Prepare passes the plan list to the Plans setter, which builds the price,
 * description and discount text. The choose commands keep the selection exclusive and update the
 * pay button. HandleBraintreeResult writes the returned nonce and the chosen plan into the request
 * and forwards it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;

namespace TalbeTo.Core.ViewModels.SignUp
{
    public class PaymentDetailViewModel : BaseViewModel<HkPaymentPlanData>
    {
        private readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        public readonly IPaymentService _paymentService;

        /// <summary>
        /// Selection flags: each choose handler clears the other flag, so at most one is true. Both
        /// are false after a second tap deselects the active plan.
        /// </summary>
        public bool IsMonthly;
        public bool IsYearly;
        private bool _paymentButton;

        /// <summary>
        /// Radio-button image names, switched between radiobtn_default and radiobtn_active by the
        /// choose handlers.
        /// </summary>
        private string _monthlyStatus = "radiobtn_default";
        private string _yearlyStatus = "radiobtn_default";
        private IMvxCommand _chooseMonthly;
        private IMvxCommand _chooseYearly;

        /// <summary>
        /// Starts with the same colour that SetPaymentButton restores when no plan is selected.
        /// </summary>
        private MvxColor _paymentButtonColor = MvxColor.ParseHexString("#FFBBBD");

        private PaymentDetailRequestData _paymentDetailRequest;

        private string _yearlyDiscount;
        private string _monthlyPrice;
        private string _yearlyPrice;
        private string _monthlyDescription;
        private string _yearlyDescription;
        private List<PaymentPlanData> _plans;
        private string _braintreeToken = string.Empty;



        /// <summary>
        /// Handle the result of collecting a payment method.
        /// </summary>
        public IMvxCommand<Tuple<string, Exception>> HandleBraintreeResultCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public PaymentDetailViewModel(IMvxNavigationService navigationService,
            IDialogService dialogService, IPaymentService paymentService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _paymentService = paymentService;

            CloseCommand = new MvxAsyncCommand(async () =>
            {
                await _navigationService.Close(this);
            });

            HandleBraintreeResultCommand =
                new MvxAsyncCommand<Tuple<string, Exception>>(HandleBraintreeResult);

            // Created before any nonce or profile type is written, so Nonce and
            // HandleBraintreeResult have a request object to fill.
            _paymentDetailRequest = new PaymentDetailRequestData();

            // The returned task is not awaited, so the constructor can return before
            // BraintreeToken is set. The view learns of the token through BraintreeToken's change
            // notification.
            LoadBraintreeToken();
        }

        public bool PaymentButton
        {
            get { return _paymentButton; }
            set
            {
                _paymentButton = value;
                RaisePropertyChanged(() => PaymentButton);
            }
        }

        public string MonthlyStatus
        {
            get { return _monthlyStatus; }
            set
            {
                _monthlyStatus = value;
                RaisePropertyChanged(() => MonthlyStatus);
            }
        }

        public virtual IMvxCommand ChooseMonthly =>
            _chooseMonthly ?? (_chooseMonthly = new MvxCommand(ChooseMonthlyRequest));

        private void ChooseMonthlyRequest()
        {
            // Tapping monthly toggles it. From no selection, monthly becomes active. A second tap
            // turns it off, which leaves neither plan chosen and disables the pay button.
            IsMonthly = !IsMonthly;
            IsYearly = false;
            YearlyStatus = "radiobtn_default";
            MonthlyStatus = IsMonthly ? "radiobtn_active" : "radiobtn_default";
            SetPaymentButton();
        }


        public string YearlyStatus
        {
            get { return _yearlyStatus; }
            set
            {
                _yearlyStatus = value;
                RaisePropertyChanged(() => YearlyStatus);
            }
        }

        public virtual IMvxCommand ChooseYearly =>
            _chooseYearly ?? (_chooseYearly = new MvxCommand(ChooseYearlyRequest));

        private void ChooseYearlyRequest()
        {
            // Mirrors ChooseMonthlyRequest: yearly toggles, monthly is cleared, and both radio
            // images are reset before the button state is recomputed.
            IsYearly = !IsYearly;
            IsMonthly = false;
            MonthlyStatus = "radiobtn_default";
           
            YearlyStatus = IsYearly ? "radiobtn_active" : "radiobtn_default";
            SetPaymentButton();
        }


        public MvxColor PaymentButtonColor
        {
            get
            {
                return _paymentButtonColor;
            }
            set
            {
                _paymentButtonColor = value;
                RaisePropertyChanged(() => PaymentButtonColor);
            }
        }

        public void SetPaymentButton()
        {
            // The pay button is enabled with the carnation colour when either plan is selected.
            // Otherwise it returns to the initial colour and is disabled.
            if (IsYearly || IsMonthly)
            {
                PaymentButtonColor = CyveVia.Core.Constants.ViewConstants.ColorCarnation;
                PaymentButton = true;
            }
            else
            {
                PaymentButtonColor = MvxColor.ParseHexString("#FFBBBD");
                PaymentButton = false;
            }
        }

        public PaymentDetailRequestData PaymentDetailRequest
        {
            get
            {
                return _paymentDetailRequest;
            }
            set
            {
                _paymentDetailRequest = value;
                RaisePropertyChanged(() => PaymentDetailRequest);
            }
        }

        public string Nonce
        {
            get
            {
                // Reads and writes straight through to the request's PaymentInfo, so the nonce
                // lives only in PaymentDetailRequest and no change notification is raised.
                return _paymentDetailRequest.PaymentInfo.PaymentMethodNonce;
            }
            set
            {
                _paymentDetailRequest.PaymentInfo.PaymentMethodNonce = value;
            }
        }

        public string YearlyDiscount
        {
            // Only the bare percentage is stored, and the getter appends the suffix, so "20"
            // displays as "20% SAVINGS".
            get { return _yearlyDiscount + "% SAVINGS"; }
            set
            {
                _yearlyDiscount = value;
                RaisePropertyChanged(() => YearlyDiscount);

            }
        }

        public string MonthlyPrice
        {
            get { return _monthlyPrice; }
            set
            {
                _monthlyPrice = value;
                RaisePropertyChanged(() => MonthlyPrice);
            }
        }

        public string YearlyPrice
        {
            get { return _yearlyPrice; }
            set
            {
                _yearlyPrice = value;
                RaisePropertyChanged(() => YearlyPrice);
            }
        }

        public string MonthlyDescription
        {
            get { return _monthlyDescription; }
            set
            {
                _monthlyDescription = value;
                RaisePropertyChanged(() => MonthlyDescription);
            }
        }

        public string YearlyDescription
        {
            get { return _yearlyDescription; }
            set
            {
                _yearlyDescription = value;
                RaisePropertyChanged(() => YearlyDescription);
            }
        }

        public string BraintreeToken
        {
            get { return _braintreeToken; }
            set
            {
                _braintreeToken = value;
                RaisePropertyChanged(() => BraintreeToken);
            }
        }

        public async Task LoadBraintreeToken()
        {
            var result = await _paymentService.BraintreeTokenRequestAsync();
            BraintreeToken = result.Message.Token;
        }

        public List<PaymentPlanData> Plans
        {
            get
            {
                return _plans;
            }
            set
            {
                _plans = value;

                // Display text is built only when the list holds exactly two plans, one
                // PREMIUM_MONTHLY and one PREMIUM_YEARLY. Any other list, including null, leaves
                // the earlier texts in place but still raises the Plans notification.
                if (_plans != null && _plans.Count == 2 && _plans.Exists(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_MONTHLY) && _plans.Exists(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_YEARLY))
                {
                    // The payment service compares the monthly price with the yearly price, and
                    // the result is stored as a string for YearlyDiscount to suffix.
                    _yearlyDiscount = Convert.ToString(_paymentService.CalculateDiscountPercentage(
                            _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_MONTHLY).Price,
                            _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_YEARLY).Price
                        ));

                    // These four fields are assigned directly, not through their properties, so
                    // only the Plans notification fires here. Each text is formatted from the plan
                    // type, a dollar symbol and that plan's price.
                    _monthlyPrice = ViewConstants.GetPaymentPlanDescription(PaymentPlanType.PREMIUM_MONTHLY, "$", _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_MONTHLY).Price);
                    _yearlyPrice = ViewConstants.GetPaymentPlanDescription(PaymentPlanType.PREMIUM_YEARLY, "$", _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_YEARLY).Price);
                    _monthlyDescription = ViewConstants.GetPaymentPlanDescriptionDetail(PaymentPlanType.PREMIUM_MONTHLY, "$", _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_MONTHLY).Price);
                    _yearlyDescription = ViewConstants.GetPaymentPlanDescriptionDetail(PaymentPlanType.PREMIUM_YEARLY, "$", _plans.Find(x => x.GetPaymentPlanType() == PaymentPlanType.PREMIUM_YEARLY).Price);
                }
                RaisePropertyChanged(() => Plans);
            }
        }

        private async Task HandleBraintreeResult(Tuple<string, Exception> result)
        {
            // A failed payment-method collection shows an alert with the exception message. It
            // then returns without touching the request or navigating.
            if (result.Item2 != null)
            {
                _dialogService.Alert("Saving Payment info failed", result.Item2.Message, "OK");
                return;
            }

            IsNavigating = true;
            Nonce = result.Item1;
            // The profile type is monthly only when IsMonthly is true. Every other state,
            // including no selection, records PREMIUM_YEARLY.
            _paymentDetailRequest.ProfileType = IsMonthly ? PaymentPlanType.PREMIUM_MONTHLY.ToString() : PaymentPlanType.PREMIUM_YEARLY.ToString();
            // The filled request and the plan-change flag stored in Prepare are passed together to
            // the billing address screen.
            await _navigationService.Navigate<BillingAddressViewModel, HkPaymentDetail>(new HkPaymentDetail(_paymentDetailRequest, IsPlanChange));
        }

        private bool IsPlanChange { get; set; }

        public override void Prepare(HkPaymentPlanData parameter)
        {
            // IsPlanChange is stored before Plans is assigned. Going through the property runs the
            // plan parsing in its setter.
            IsPlanChange = parameter.IsPlanChange;
            Plans = parameter.PaymentPlanData;
        }
    }
}
