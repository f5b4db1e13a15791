/*
 * Lets the user settle the invoice handed in through Prepare by credit card, cash or cheque. Each
 * button sets the three exclusive IsPayWith flags and asks for confirmation. Answering "no" raises
 * IsResetPaymentMethods. Answering "yes" either shows the card UI (credit) or saves the invoice
 * with a payment type and paid date (cash, cheque). The card path continues when the view sends a
 * nonce or an exception to HandleBraintreeResultCommand, which sends a payment request. Both paths
 * publish refresh messages and then close, returning the chosen method string. Prepare must run
 * before any payment step because both paths read Invoice.
 */
using System;
using MvvmCross.Commands;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using MvvmCross.Plugin.Messenger;
using TalbeTo.Core.Messages;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models;
using TalbeTo.Core.Resources;

namespace TalbeTo.Core.ViewModels.Invoices
{
	/// <summary>
	/// Prepare receives the HkInvoice to pay. Close passes back the chosen method string, or null
	/// when cancelled.
	/// </summary>
	public class CollectPaymentViewModel : ProBaseViewModel<HkInvoice, String>
	{
		public readonly IDialogService _dialogService;
		readonly IMvxNavigationService _navigationService;
		readonly IInvoiceService _invoiceService;
		public readonly IMvxMessenger _messenger;
		/// <summary>
		/// Set only in Prepare, and null until then. It is the caller's own HkInvoice, so
		/// SaveInvoice's edits show up in that object.
		/// </summary>
		private HkInvoice Invoice;
		/// <summary>
		/// Holds "CREDIT CARD", "CASH" or "CHEQUE", the same strings HkInvoice matches when it
		/// picks a paid-by badge.
		/// </summary>
		private String ChosenPaymentMethod;
		public readonly IPaymentService _paymentService;

		bool _isPayWithCreditCard;
		bool _isPayWithCash;
		bool _isPayWithCheck;
		bool _showBrainTreeUI;
		/// <summary>
		/// This class only sets it to true. The setter raises PropertyChanged even when the value
		/// is unchanged, so the view is told on every reset.
		/// </summary>
		bool _isResetPaymentMethods;

		string _braintreeToken = string.Empty;
		string _cardHolder = string.Empty;
		string _nonce = string.Empty;
		string _amountDue = string.Empty;

		public string StringEncryptDescription => UiStrings.encrypt_description;

		public string StringAmountDueDescription => UiStrings.amount_due_description;

		public string StringChoosePreferredMethodDescription => UiStrings.choose_preferred_method_description;

		public string StringPayWithCreditCard => UiStrings.pay_with_credit_card;

		public string StringPayWithCash => UiStrings.pay_with_cash;

		public string StringPayWithCheck => UiStrings.pay_with_check;

		public string StringCollectPaymentTitle => UiStrings.collect_payment;

		public string StringCancel => UiStrings.cancel;

		public IMvxCommand CancelCommand { get; set; }
		public IMvxCommand PayWithCreditCardCommand { get; set; }
		public IMvxCommand PayWithCashCommand { get; set; }
		public IMvxCommand PayWithCheckCommand { get; set; }
		public IMvxCommand<Tuple<string, Exception>> HandleBraintreeResultCommand { get; private set; }

		public CollectPaymentViewModel(IMvxNavigationService navigationService,
									   IDialogService dialogService,
									   IInvoiceService invoiceService,
									   IMvxMessenger messenger,
									   IMemoryCacheService cacheService,
									   IPaymentService paymentService
									   ) : base(cacheService)
		{
			_navigationService = navigationService;
			_dialogService = dialogService;
			_invoiceService = invoiceService;
			_messenger = messenger;
			_paymentService = paymentService;

			CancelCommand = new MvxCommand(DoCancel);
			PayWithCreditCardCommand = new MvxCommand(DoPayWithCredit);
			PayWithCashCommand = new MvxCommand(DoPayWithCash);
			PayWithCheckCommand = new MvxCommand(DoPayWithCheck);

			// Item1 carries the payment nonce and Item2 any exception from the card UI.
			HandleBraintreeResultCommand = new MvxAsyncCommand<Tuple<string, Exception>>(HandleBraintreeResult);
			// Starts the token request. BraintreeToken fills in and notifies the view when the
			// response arrives.
			LoadBraintreeToken();
		}

		public string BraintreeToken
		{
			get => _braintreeToken;
			set
			{
				_braintreeToken = value;
				RaisePropertyChanged(() => BraintreeToken);
			}
		}
		public string CardHolder
		{
			get => _cardHolder;
			set
			{
				_cardHolder = value;
				RaisePropertyChanged(() => CardHolder);
			}
		}
		public string Nonce
		{
			get => _nonce;
			set
			{
				_nonce = value;
				RaisePropertyChanged(() => Nonce);
			}
		}

		/// <summary>
		/// Takes the token from result.Message.Token.
		/// </summary>
		public async Task LoadBraintreeToken()
		{
			DefaultResponseData<BrainTreeTokenResponseData> result = await _paymentService.BraintreeTokenRequestAsync();
			BraintreeToken = result.Message.Token;
		}

		private async Task HandleBraintreeResult(Tuple<string, Exception> result)
		{
			// A card-UI error only shows an alert. Busy and reset flags are left alone, because
			// nothing has been sent yet.
			if (result.Item2 != null)
			{
				//failed
				_dialogService.Alert("Saving Payment info failed", result.Item2.Message, "OK");
			}
			else
			{
				Nonce = result.Item1;

				try
				{
					IsBusy = true;

					CreatePaymentRequestData createPaymentRequestData = new CreatePaymentRequestData();
					PaymentInfoData paymentInfo = new PaymentInfoData();
					createPaymentRequestData.PaymentInfo = paymentInfo;

					createPaymentRequestData.PaymentInfo.CardHolderName = CardHolder;
					createPaymentRequestData.PaymentInfo.PaymentMethodNonce = Nonce;
					// The request joins the card holder name, the nonce just stored and the id of
					// the prepared invoice.
					createPaymentRequestData.InvoiceId = Invoice.Invoice.InvoiceId;

					var paymentResult = await _paymentService.CreatePayment(createPaymentRequestData);

					// Case-insensitive comparison of the returned status with the UiStrings.Ok
					// text, so "ok" and "OK" both count as success.
					if (paymentResult.Status.ToUpper() == UiStrings.Ok.ToUpper())
					{
						// Messages are published before closing, so listening screens refresh
						// behind this one.
						UpdateInvoiceMessages();

						await _navigationService.Close(this, ChosenPaymentMethod);
					}
					else
					{
						// Busy is cleared only on failure. On success it stays set while the view
						// closes.
						IsBusy = false;
						_dialogService.ShowToast("Oops, something went wrong",
												 "Payment unsuccessful");
						ResetPaymentMethods();
					}
				}
				catch (Exception e)
				{
					IsBusy = false;
					_dialogService.ShowToast("Oops, something went wrong",
											 "Payment unsuccessful");
					ResetPaymentMethods();
					Console.WriteLine(e);
				}
			}
		}

		/// <summary>
		/// Tells four listeners: the invoice detail gets the method, the invoice list gets the
		/// invoice_paid text, the home invoices refresh, and the customer refreshes with a null
		/// argument.
		/// </summary>
		private void UpdateInvoiceMessages()
		{
			_messenger.Publish(new RefreshInvoiceMessage(this, ChosenPaymentMethod));
			_messenger.Publish(new RefreshInvoicesListMessage(this, UiStrings.invoice_paid));
			_messenger.Publish(new RefreshHomeInvoicesMessage(this));
			_messenger.Publish(new RefreshCustomerMessage(this, null));
		}

		/// <summary>
		/// Used as the "no" callback of every confirmation and after every failed payment.
		/// </summary>
		public void ResetPaymentMethods()
		{
			IsResetPaymentMethods = true;
		}

		private void DoPayWithCredit()
		{
			// Exactly one of the three flags ends up true, so the view can highlight the picked
			// method.
			IsPayWithCreditCard = true;
			IsPayWithCash = false;
			IsPayWithCheck = false;
			_dialogService.AlertWithCallBackAndTwoButtons(UiStrings.pay_with_credit_card_title,
														  UiStrings.pay_with_credit_card_message,
														  UiStrings.no, UiStrings.yes,
														  ResetPaymentMethods, PayWithCreditCardYesOption);
		}

		/// <summary>
		/// Only opens the card UI. The charge happens later in HandleBraintreeResult.
		/// </summary>
		private void PayWithCreditCardYesOption()
		{
			ChosenPaymentMethod = "CREDIT CARD";
			ShowBrainTreeUI = true;
		}

		private void DoPayWithCash()
		{
			IsPayWithCreditCard = false;
			IsPayWithCash = true;
			IsPayWithCheck = false;
			_dialogService.AlertWithCallBackAndTwoButtons(UiStrings.pay_with_cash_title,
														  UiStrings.pay_with_cash_message,
														  UiStrings.no, UiStrings.yes,
														  ResetPaymentMethods, PayWithCashYesOption);

		}

		private void PayWithCashYesOption()
		{
			ChosenPaymentMethod = "CASH";
			IsBusy = true;
			SaveInvoice("CASH");
		}

		private void DoPayWithCheck()
		{
			IsPayWithCreditCard = false;
			IsPayWithCash = false;
			IsPayWithCheck = true;
			_dialogService.AlertWithCallBackAndTwoButtons(UiStrings.pay_with_check_title,
														  UiStrings.pay_with_check_message,
														  UiStrings.no, UiStrings.yes,
														  ResetPaymentMethods, PayWithCheckYesOption);
		}

		private void PayWithCheckYesOption()
		{
			ChosenPaymentMethod = "CHEQUE";
			IsBusy = true;
			SaveInvoice("CHEQUE");
		}

		/// <summary>
		/// Writes PaymentType and a local-time PaidDate into the invoice before saving. For
		/// example, choosing cash stores "CASH" with today's time, and HkInvoice then shows a paid
		/// badge if the invoice also has a SendDate.
		/// </summary>
		private async Task SaveInvoice(string paymentType)
		{
			IsBusy = true;

			try
			{
				Invoice.Invoice.PaymentType = paymentType;
				Invoice.Invoice.PaidDate = System.DateTime.Now;

				await _invoiceService.SaveInvoice(Invoice.Invoice);
				UpdateInvoiceMessages();

				// The result is ChosenPaymentMethod, set by the yes handler before this call.
				await _navigationService.Close(this, ChosenPaymentMethod);
			}
			catch (Exception e)
			{
				_dialogService.ShowToast("Oops, something went wrong",
										 "Payment unsuccessful");
				IsBusy = false;
				ResetPaymentMethods();
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// Closing with null tells the caller that nothing was paid.
		/// </summary>
		private void DoCancel()
		{
			_navigationService.Close(this, null);
		}

		public override void Prepare(HkInvoice parameter)
		{
			Invoice = parameter;

			// decimal.ToString() uses the current culture and keeps the value's scale. So 12.50m
			// gives "$12.50", but 12.5m gives "$12.5".
			AmountDue = "$" + parameter.Invoice.Total.ToString();
		}

		public string AmountDue
		{
			get => _amountDue; set
			{
				_amountDue = value;
				RaisePropertyChanged(() => AmountDue);
			}
		}

		public bool IsPayWithCreditCard
		{
			get => _isPayWithCreditCard;
			set
			{
				_isPayWithCreditCard = value;
				RaisePropertyChanged(() => IsPayWithCreditCard);
			}
		}

		public bool IsPayWithCash
		{
			get => _isPayWithCash;
			set
			{
				_isPayWithCash = value;
				RaisePropertyChanged(() => IsPayWithCash);
			}
		}

		public bool IsPayWithCheck
		{
			get => _isPayWithCheck;
			set
			{
				_isPayWithCheck = value;
				RaisePropertyChanged(() => IsPayWithCheck);
			}
		}

		/// <summary>
		/// Set to true only after the credit card choice is confirmed.
		/// </summary>
		public bool ShowBrainTreeUI
		{
			get => _showBrainTreeUI;
			set
			{
				_showBrainTreeUI = value;
				RaisePropertyChanged(() => ShowBrainTreeUI);
			}
		}

		public bool IsResetPaymentMethods
		{
			get => _isResetPaymentMethods;
			set
			{
				_isResetPaymentMethods = value;
				RaisePropertyChanged(() => IsResetPaymentMethods);
			}
		}
	}
}
