/*
 * Backs the invoice screen, where one HkInvoice can be created, viewed, edited, resent, paid or
 * previewed. The invoice's line list is split into bound service and material collections, and
 * AddToLineItemList writes them back before a save or a move to the add-service screen. The flags
 * ViewMode, EditMode and InvoiceType drive most of the screen: their setters reload data, switch
 * titles and pick which command the main button runs. Every change to discount, discount type or
 * items runs CalculateTotal, which sums the lines and then applies the discount. Saving and
 * sending go through IInvoiceService, and messenger messages tell other screens to refresh.
 */
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace TalbeTo.Core.ViewModels
{
    /// <summary>
    /// The navigation parameter and the close result are both HkInvoice. Prepare takes the incoming
    /// invoice, and DoSaveInvoice or DoSendInvoiceEmail return it when they close the screen.
    /// </summary>
    public class InvoiceMaintainViewModel : BaseViewModel<HkInvoice, HkInvoice>
    {
        public readonly IDialogService _dialogService;
        public readonly IMvxNavigationService _navigationService;
        private readonly IMemoryCacheService _cacheService;
        private readonly IInvoiceService _invoiceService;
        public readonly IMvxMessenger _messenger;
        public HkInvoice Invoice { get; private set; }
        public IMvxCommand AddMaterialCommand { get; }
        public IMvxCommand CancelInvoiceCreateCommand { get; }
        public IMvxCommand ClickCashDiscountCommand { get; }
        public IMvxCommand ClickPercentDiscountCommand { get; }
        public IMvxCommand UpdateTotalCommand { get; }
        public IMvxCommand<InvoiceMaterial> RemoveMaterialCommand { get; }
        public IMvxCommand<InvoiceServiceItem> RemoveServiceCommand { get; }
        public IMvxAsyncCommand SelectCustomerCommand { get; }
        public IMvxAsyncCommand SaveInvoiceCommand { get; }
        public IMvxAsyncCommand AddServiceCommand { get; }
        public IMvxAsyncCommand PreviewPdfInvoiceCommand { get; }
        public IMvxAsyncCommand SendInvoiceEmailCommand { get; }
        public IMvxAsyncCommand CollectPaymentCommand { get; }
        /// <summary>
        /// Holds the chosen customer's id apart from the invoice. DoSaveInvoice copies it into
        /// Invoice.Invoice.ConsumerId, so this field decides which customer is saved.
        /// </summary>
        public string ConsumerId;

        /// <summary>
        /// True only while InvoiceType is exactly "draft". The comparison is case-sensitive.
        /// </summary>
        public bool IsDraft => InvoiceType == "draft";
        private IMvxAsyncCommand _saveOrSendInvoiceEmailCommand;
        /// <summary>
        /// Bound to the screen's main action button. The ViewMode setter points it at
        /// SendInvoiceEmailCommand for a "sent" invoice and at SaveInvoiceCommand for any other
        /// type.
        /// </summary>
        public IMvxAsyncCommand SaveOrSendInvoiceEmailCommand
        {
            get => _saveOrSendInvoiceEmailCommand;
            set
            {
                _saveOrSendInvoiceEmailCommand = value;
                RaisePropertyChanged(() => SaveOrSendInvoiceEmailCommand);
            }
        }
        /// <summary>
        /// Deep copies of the invoice lines as last loaded or saved. When the screen goes back to
        /// view mode, these copies replace the live lines, so edits made in edit mode are dropped
        /// unless DoSaveInvoice has refreshed this backup first.
        /// </summary>
        private List<InvoiceLineData> InvoiceLineBackup = new List<InvoiceLineData>();
        /// <summary>
        /// The subscription tokens are kept as fields because the MvvmCross messenger holds
        /// subscribers weakly by default. If the tokens were dropped, the handlers could stop
        /// firing.
        /// </summary>
        private readonly MvxSubscriptionToken _token, _refreshToken;
        private string navigationResult;
        private bool _viewMode, _editMode;
        private string _invoiceType;
        private bool _isSend, _isDraftSend, _isCollected, _IsCollectPaymentVisible;
        private bool _isPercentDiscount, _isCashDiscount,
            _displayServiceTable, _displayInitialAddServiceButton, _saveInvoiceButton;
        private decimal _total, _discount;
        private string _discountError, _taskError;
        private string _invoiceBadge = string.Empty;
        public string InvoiceBadge
        {
            get => _invoiceBadge;
            set
            {
                _invoiceBadge = value;
                RaisePropertyChanged(() => InvoiceBadge);
            }
        }
        private bool _displayEditableMode = true;
        private string _invoiceTitle = UiStrings.create_invoice,
           _editSave = "Save";
        private string _discountViewText = "None applied";
        private string _invoiceNumber = string.Empty;

        private string _sendInvoiceText = string.Empty;
        private string _message = string.Empty;
        private string _messageCounter = string.Empty;

        private MvxColor _messageCounterColor = ViewConstants.ColorLightGrey;
        private string _customerName = string.Empty;
        private string _customerNameError = string.Empty;

        private bool _showMaterialTable = true;
        private MvxColor _cashDiscountButtonColor = ViewConstants.ColorSeashell, _percentDiscountButtonColor = ViewConstants.ColorWhite;
        private MvxColor _cashDiscountButtonTextColor = ViewConstants.ColorWhite, _percentDiscountButtonTextColor = ViewConstants.ColorSeashell;

        private MvxObservableCollection<InvoiceServiceItem> _invoiceServiceList = new MvxObservableCollection<InvoiceServiceItem>();
        private MvxObservableCollection<InvoiceMaterial> _invoiceMaterialList = new MvxObservableCollection<InvoiceMaterial>();

        private DateTime _dateSelected = DateTime.Now;
        /// <summary>
        /// _dateToSave uses the same two-digit-year MM/dd/yy pattern that DoSaveInvoice parses back
        /// with DateTime.ParseExact, so any change to it must match there.
        /// </summary>
        private string _dateFormatted = DateTime.Now.ToString("d", ViewConstants.CultureInfo),
            _dateToSave = $"{DateTime.Now:MM/dd/yy}";
        private MvxColor _saveInvoiceButtonColor = ViewConstants.ColorCarnationDisabled;

        private string _totalFormatted = string.Empty;

        /// <summary>
        /// Text form of the discount as typed by the user. Its setter parses it into Discount,
        /// which then recomputes the total.
        /// </summary>
        private string _discountString = "0.00";
        public InvoiceMaintainViewModel(IMvxNavigationService navigationService,
            IDialogService dialogService, IMemoryCacheService cacheService,
            IInvoiceService invoiceService, IMvxMessenger messenger)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _cacheService = cacheService;
            _invoiceService = invoiceService;
            _messenger = messenger;
            // The cached ProId is passed to HkInvoice's constructor. Prepare replaces this invoice
            // later whenever a parameter is given.
            var data = _cacheService.Get<string>(Keys.ProId);
            Invoice = new HkInvoice(data);
            AddMaterialCommand = new MvxCommand(DoAddMaterial);
            AddServiceCommand = new MvxAsyncCommand(DoAddService);
            CancelInvoiceCreateCommand = new MvxCommand(DoCancelCreateInvoice);
            SaveInvoiceCommand = new MvxAsyncCommand(DoSaveInvoice);
            ClickCashDiscountCommand = new MvxCommand(DoClickCashDiscountCommand);
            ClickPercentDiscountCommand = new MvxCommand(DoClickPercentDiscountCommand);
            UpdateTotalCommand = new MvxCommand(CalculateTotal);
            SelectCustomerCommand = new MvxAsyncCommand(DoSelectCustomer);
            RemoveMaterialCommand =
                new MvxAsyncCommand<InvoiceMaterial>(DeleteInvoiceMaterialItem);
            RemoveServiceCommand =
                new MvxAsyncCommand<InvoiceServiceItem>(DeleteInvoiceServiceItem);
            PreviewPdfInvoiceCommand = new MvxAsyncCommand(DoPreviewPdfInvoice);
            SendInvoiceEmailCommand = new MvxAsyncCommand(DoSendInvoiceEmail);
            CollectPaymentCommand = new MvxAsyncCommand(DoCollectPayment);
            // The incoming messages replace or update the current invoice. DoAddToInvoice swaps in
            // a whole new invoice, and DoRefreshInvoice marks the invoice paid.
            _token = _messenger.Subscribe<AddToInvoiceMessage>(DoAddToInvoice);
            _refreshToken = _messenger.Subscribe<RefreshInvoiceMessage>(DoRefreshInvoice);
            // Builds the bound lists from Invoice.Invoice.InvoiceLine. The foreach there needs
            // that list to be non-null at this point.
            LoadInvoiceServiceAndMaterialList();
            UpdateServiceTable();
            CalculateTotal();
            // Setting the flag also sets IsCashDiscount to true and reruns CalculateTotal. The
            // else branch below then paints the cash button as the selected one.
            IsPercentDiscount = false;
            if (IsPercentDiscount)
            {
                PercentDiscountButtonColor = ViewConstants.ColorShark2;
                PercentDiscountButtonTextColor = ViewConstants.ColorWhite;
                CashDiscountButtonColor = ViewConstants.ColorWhite;
                CashDiscountButtonTextColor = ViewConstants.ColorShark2;
            }
            else
            {
                CashDiscountButtonColor = ViewConstants.ColorShark2;
                CashDiscountButtonTextColor = ViewConstants.ColorWhite;
                PercentDiscountButtonColor = ViewConstants.ColorWhite;
                PercentDiscountButtonTextColor = ViewConstants.ColorShark2;
            }
            // Message starts empty here, so the counter is built for a length of zero against the
            // limit of 200.
            MessageCounter = Helper.SetTextCount(200, Message?.Length ?? 0);
            MessageCounterColor = Helper.SetTextCountColor(200, Message?.Length ?? 0);
        }

        /// <summary>
        /// Marks the invoice as paid with the payment type carried in the message. The order
        /// matters. PaymentType is set first, because the InvoiceType setter reads it to pick the
        /// paid badge. Setting ViewMode last reloads the screen, and since the type is now "paid",
        /// the main button shows Edit.
        /// </summary>
        private void DoRefreshInvoice(RefreshInvoiceMessage message)
        {
            if (message != null && message.Data != null)
            {
                Invoice.Invoice.PaymentType = message.Data;
                IsCollected = true;
                InvoiceType = "paid";
                ViewMode = true;
            }
        }

        /// <summary>
        /// Replaces the whole invoice with the one in the message. It then rebuilds the lists, the
        /// service-table visibility and the total from the new lines.
        /// </summary>
        private void DoAddToInvoice(AddToInvoiceMessage message)
        {
            if (message != null)
            {
                Invoice = message.Data;
                LoadInvoiceServiceAndMaterialList();
                UpdateServiceTable();
                CalculateTotal();
            }
        }

        /// <summary>
        /// Maps the badge string back to an invoice type and sets the send button text to match.
        /// Any badge other than draft or sent is treated as "paid".
        /// </summary>
        private string SetInvoiceType()
        {
            switch (Invoice.InvoiceBadgeString)
            {
                case "invoice_draft_badge":
                    SendInvoiceText = UiStrings.send_invoice;
                    return "draft";
                case "invoice_sent_badge":
                    SendInvoiceText = UiStrings.resend_invoice;
                    return "sent";
                default: return "paid";
            }
        }

        /// <summary>
        /// Runs before the screen is shown. A non-null ProCustomer starts a new invoice for that
        /// customer, with its name and id copied in. A null ProCustomer opens the invoice in view
        /// mode. A non-null Task also sets edit mode and appends one line carrying the task's id
        /// and name, which LoadInvoiceServiceAndMaterialList later files as a service.
        /// LoadInitialData then copies the invoice fields into the bound properties.
        /// </summary>
        public override void Prepare(HkInvoice parameter)
        {
            Invoice = parameter;
            InvoiceBadge = Invoice.InvoiceBadgeString;
            InvoiceTitle = "View " + InvoiceType + " Invoice";
            Invoice.Task = Invoice.Task;
            Invoice.Invoice = Invoice.Invoice;
            InvoiceType = SetInvoiceType();
            Invoice.ProCustomer = Invoice.ProCustomer;
            // The invariant culture gives "." as the separator, so a discount of 5 shows as
            // "5.00". That matches how the DiscountString setter parses the text back.
            DiscountString = Invoice.Invoice.Discount.ToString("0.00", CultureInfo.InvariantCulture);
            // The backup is taken before any task line is appended below. If this invoice later
            // goes back to view mode, the appended task line is therefore not restored.
            if (Invoice.Invoice.InvoiceLine != null)
                InvoiceLineBackup = new List<InvoiceLineData>(Invoice.Invoice.InvoiceLine.Select(l =>
                  l.DeepCopy()));
            if (Invoice.ProCustomer != null)
            {
                InvoiceTitle = UiStrings.create_invoice;
                Invoice.Invoice.CustomerName = Invoice.ProCustomer.FirstName +
                    " " + Invoice.ProCustomer.LastName;
                Invoice.Invoice.ConsumerId = Invoice.ProCustomer.ConsumerId;
            }
            else
            {
                ViewMode = true;
            }
            if (Invoice.Task != null)
            {
                EditMode = true;
                Invoice.Invoice.CustomerName = Invoice.ProCustomer.FirstName +
                    " " + Invoice.ProCustomer.LastName;
                Invoice.Invoice.ConsumerId = Invoice.ProCustomer.ConsumerId;
                var task = new InvoiceLineData() { TaskId = Invoice.Task.Task.TaskId, Description = Invoice.Task.Task.Name };
                var invLineCopy = Invoice.Invoice.InvoiceLine ?? new List<InvoiceLineData>();
                invLineCopy.Add(task);
                Invoice.Invoice.InvoiceLine = invLineCopy;
            }
            LoadInitialData();
        }

        /// <summary>
        /// Opens the customer picker and waits for its result. A null result returns at once and
        /// leaves IsNavigating set. Otherwise the method clears the task error and drops
        /// task-linked service lines. Lines from pro services stay. It then stores the new
        /// customer's name and id.
        /// </summary>
        private async Task DoSelectCustomer()
        {
            IsNavigating = true;
            ProCustomerData pc =
                await _navigationService.Navigate<InvoiceCustomerListViewModel, ProCustomerData>();
            if (pc == null) return;
            IsNavigating = false;
            TaskError = string.Empty;
            RemoveTasksFromInvoiceServiceList();
            // Setting a non-empty CustomerName also enables the save button and clears
            // CustomerNameError through its setter.
            CustomerName = pc.FirstName + " " + pc.LastName;
            Invoice.Invoice.ConsumerId = pc.ConsumerId;
            ConsumerId = pc.ConsumerId;
            UpdateServiceTable();
        }

        private async Task DoPreviewPdfInvoice()
        {
            IsNavigating = true;
            // The preview screen receives only the invoice id, not the invoice object.
            await _navigationService.Navigate<InvoiceViewPdfViewModel, string>(Invoice.Invoice.InvoiceId);
        }

        private async Task DoCollectPayment()
        {
            IsNavigating = true;
            // The payment screen gets the whole invoice and returns a string, which is stored in
            // navigationResult.
            navigationResult = await _navigationService.Navigate<CollectPaymentViewModel,
                HkInvoice, string>(Invoice);
        }

        /// <summary>
        /// The screen closes only when the service reports "ok". Any other status leaves the screen
        /// open, clears IsBusy and shows an alert.
        /// </summary>
        private async Task DoSendInvoiceEmail()
        {
            IsBusy = true;
            try
            {
                var data = await _invoiceService.SendInvoicePdf(Invoice.Invoice.InvoiceId);
                if (data.Status == "ok")
                {
                    IsBusy = false;
                    // The refresh messages are published before the screen closes, so list and
                    // home screens update while this view model is still the sender.
                    _messenger.Publish(new RefreshInvoicesListMessage(this, UiStrings.invoice_sent));
                    _messenger.Publish(new RefreshHomeInvoicesMessage(this));
                    _messenger.Publish(new RefreshCustomerMessage(this, null));
                    await _navigationService.Close<HkInvoice>(this, Invoice);
                }
                else
                {
                    IsBusy = false;
                    _dialogService.Alert("Unable to send invoice to " + Invoice.Invoice.CustomerName, "", "Ok");
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                _dialogService.Alert("Unable to send invoice to " + Invoice.Invoice.CustomerName, "", "Ok");
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Marks the cash discount as selected. The IsPercentDiscount setter already recomputes the
        /// total, and the call below runs CalculateTotal again with the same inputs.
        /// </summary>
        private void DoClickCashDiscountCommand()
        {
            CashDiscountButtonColor = ViewConstants.ColorShark2;
            CashDiscountButtonTextColor = ViewConstants.ColorWhite;
            PercentDiscountButtonColor = ViewConstants.ColorWhite;
            PercentDiscountButtonTextColor = ViewConstants.ColorShark2;
            IsPercentDiscount = false;
            CalculateTotal();
        }

        /// <summary>
        /// Mirror of the cash handler. It marks percent as selected and recomputes the total, so
        /// the same Discount value is now read as a percentage.
        /// </summary>
        private void DoClickPercentDiscountCommand()
        {
            PercentDiscountButtonColor = ViewConstants.ColorShark2;
            PercentDiscountButtonTextColor = ViewConstants.ColorWhite;
            CashDiscountButtonColor = ViewConstants.ColorWhite;
            CashDiscountButtonTextColor = ViewConstants.ColorShark2;
            IsPercentDiscount = true;
            CalculateTotal();
        }

        /// <summary>
        /// Repaints the two discount buttons from IsCashDiscount. When an invoice enters edit mode,
        /// this makes the buttons match the discount type loaded from it. It also writes
        /// IsPercentDiscount back, which reruns CalculateTotal.
        /// </summary>
        private void SetDiscountColors()
        {
            if (IsCashDiscount)
            {
                CashDiscountButtonColor = ViewConstants.ColorShark2;
                CashDiscountButtonTextColor = ViewConstants.ColorWhite;
                PercentDiscountButtonColor = ViewConstants.ColorWhite;
                PercentDiscountButtonTextColor = ViewConstants.ColorShark2;
                IsPercentDiscount = false;
            }
            else
            {
                PercentDiscountButtonColor = ViewConstants.ColorShark2;
                PercentDiscountButtonTextColor = ViewConstants.ColorWhite;
                CashDiscountButtonColor = ViewConstants.ColorWhite;
                CashDiscountButtonTextColor = ViewConstants.ColorShark2;
                IsPercentDiscount = true;
            }
        }

        /// <summary>
        /// Closes the screen when the invoice came from a task. In edit mode it returns to view
        /// mode, and the ViewMode setter restores the lines from InvoiceLineBackup, dropping
        /// unsaved edits. Otherwise it closes the screen.
        /// </summary>
        private void DoCancelCreateInvoice()
        {
            if (Invoice.Task != null)
                _navigationService.Close(this);
            if (EditMode)
            {
                ViewMode = true;
                EditMode = false;
                DisplayEditableMode = false;
            }
            else
                _navigationService.Close(this);
        }

        /// <summary>
        /// Doubles as the Edit action. In view mode it only switches to edit mode and returns
        /// without saving. Otherwise it checks, in order, that a customer is set, that
        /// DiscountError is empty and that there is at least one service line. It stops at the
        /// first failure, with the save button disabled.
        /// </summary>
        private async Task DoSaveInvoice()
        {
            IsBusy = true;
            // Recomputing first refreshes DiscountError, so the discount check below sees the
            // current values.
            CalculateTotal();
            if (ViewMode)
            {
                EditMode = true;
                DisplayEditableMode = true;
                ViewMode = false;
                LoadInvoiceServiceAndMaterialList();
                IsBusy = false;
                return;
            }

            if (string.IsNullOrEmpty(CustomerName))
            {
                CustomerNameError = "Please select a customer";
                DisableSaveInvoiceButton();
                IsBusy = false;
                return;
            }

            if (!string.IsNullOrEmpty(DiscountError))
            {
                DisableSaveInvoiceButton();
                IsBusy = false;
                return;
            }

            if (InvoiceServiceList.Count == 0)
            {
                TaskError = "Please add at least one task";
                DisableSaveInvoiceButton();
                IsBusy = false;
                return;
            }

            // Writes the edited lists and fields back into the invoice model before the service
            // call. The discount type is stored as "PERCENTAGE" or "AMOUNT" from the
            // IsPercentDiscount flag.
            AddToLineItemList();
            Invoice.Invoice.CustomerName = CustomerName;
            Invoice.Invoice.ConsumerId = ConsumerId;
            // DateToSave must be in MM/dd/yy form, as the DateSelected setter and LoadInitialData
            // write it. Any other text makes ParseExact throw before the save is attempted.
            Invoice.Invoice.Date =
                DateTime.ParseExact(DateToSave, "MM/dd/yy", CultureInfo.CurrentCulture);
            Invoice.Invoice.Message = Message;
            Invoice.Invoice.Discount = Discount;
            Invoice.Invoice.Total = Total;
            Invoice.Invoice.DiscountType = IsPercentDiscount ? "PERCENTAGE" : "AMOUNT";
            // Refreshing the backup here means a later return to view mode shows these saved lines
            // rather than the ones loaded at first.
            InvoiceLineBackup = new List<InvoiceLineData>(Invoice.Invoice.InvoiceLine.Select(l =>
                l.DeepCopy()));

            SetDiscountText();

            // An existing invoice being edited stays on screen and goes back to view mode after
            // saving. If this save throws, control falls through to the block below, which calls
            // SaveInvoice once more and closes the screen when that call succeeds.
            if (EditMode)
            {
                try
                {
                    await _invoiceService.SaveInvoice(Invoice.Invoice);
                    ViewMode = true;
                    EditMode = false;
                    DisplayEditableMode = false;
                    IsBusy = false;
                    _messenger.Publish(new RefreshCustomerMessage(this, null));
                    _messenger.Publish(new RefreshInvoicesListMessage(this, null));
                    _messenger.Publish(new RefreshTaskMessage(this));
                    return;
                }
                catch (Exception e)
                {
                    IsBusy = false;
                    Console.WriteLine(e);
                }
            }

            // A new invoice, or the edit path after an exception, saves and closes the screen. The
            // saved invoice is returned to the caller.
            try
            {
                await _invoiceService.SaveInvoice(Invoice.Invoice);
                _messenger.Publish(new RefreshCustomerMessage(this, null));
                _messenger.Publish(new RefreshInvoicesListMessage(this, null));
                _messenger.Publish(new RefreshTaskMessage(this));
                await _navigationService.Close<HkInvoice>(this, Invoice);
            }
            catch (Exception e)
            {
                IsBusy = false;
                _dialogService.Alert("Unable to save invoice", "", "Ok");
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Entering view mode reloads everything from the invoice. The lines are replaced with
        /// fresh deep copies of InvoiceLineBackup, the lists are rebuilt, the total is recomputed,
        /// and the title and main button are set from InvoiceType. Setting false only stores the
        /// flag and raises the change.
        /// </summary>
        public bool ViewMode
        {
            get => _viewMode;
            set
            {
                _viewMode = value;
                if (ViewMode)
                {
                    // _viewMode is already true here, so LoadInitialData puts the "No message
                    // set." placeholder in an empty message.
                    LoadInitialData();
                    // Deep copies keep the backup separate from the live lines, so edits made
                    // after this point cannot change what a later cancel restores.
                    Invoice.Invoice.InvoiceLine = new List<InvoiceLineData>(InvoiceLineBackup.Select(l => l.DeepCopy()));
                    LoadInvoiceServiceAndMaterialList();
                    UpdateServiceTable();
                    ShowMaterialTable = InvoiceMaterialList.Count > 0;
                    CalculateTotal();
                    // The action button depends on the invoice type. Resend is used only when
                    // InvoiceType equals "sent"; every other value gives Edit, which enters edit
                    // mode through SaveInvoiceCommand.
                    if (ViewMode)
                    {
                        InvoiceTitle = "View " + InvoiceType + " Invoice";
                        if (InvoiceType == "sent")
                        {
                            EditSave = "Resend";
                            SaveOrSendInvoiceEmailCommand = SendInvoiceEmailCommand;
                        }
                        else
                        {
                            EditSave = "Edit";
                            SaveOrSendInvoiceEmailCommand = SaveInvoiceCommand;
                        }
                    }
                }
                RaisePropertyChanged(() => ViewMode);
            }
        }

        /// <summary>
        /// Entering edit mode changes the title and button text to their edit forms and clears the
        /// view-mode message placeholder so it is not saved. It also syncs the discount buttons
        /// with the loaded discount type. ShowMaterialTable is recomputed whether the flag goes on
        /// or off.
        /// </summary>
        public bool EditMode
        {
            get => _editMode;
            set
            {
                _editMode = value;
                if (EditMode)
                {
                    InvoiceTitle = "Edit Invoice";
                    EditSave = "Save";
                    if (Message == "No message set.")
                    {
                        Message = string.Empty;
                    }
                    SetDiscountColors();
                }
                ShowMaterialTable = InvoiceMaterialList.Count > 0;
                RaisePropertyChanged(() => EditMode);
            }
        }

        /// <summary>
        /// Each change to the type recomputes IsSend, the status badge and IsDraftSend. Only
        /// "draft" and "sent" are recognised, and any other value follows the paid path.
        /// </summary>
        public string InvoiceType
        {
            get => _invoiceType;
            set
            {
                _invoiceType = value;
                RaisePropertyChanged(() => InvoiceType);

                // IsSend's setter also recomputes IsCollectPaymentVisible, so collect payment
                // shows only for a sent invoice that is not yet collected.
                IsSend = _invoiceType == "sent";
                DetermineInvoiceStatusBadge(_invoiceType);
                IsDraftSend = InvoiceType == "draft" || InvoiceType == "sent";
            }
        }

        /// <summary>
        /// Draft and sent map straight to their badges. For any other type, the badge comes from
        /// Invoice.Invoice.PaymentType: "CASH", "CHEQUE" or "CREDIT CARD". An unknown payment type
        /// leaves the current badge as it is.
        /// </summary>
        private void DetermineInvoiceStatusBadge(string invoiceType)
        {
            switch (invoiceType)
            {
                case "draft":
                    InvoiceBadge = "invoice_draft_badge";
                    break;
                case "sent":
                    InvoiceBadge = "invoice_sent_badge";
                    break;
                default:
                    InvoiceBadge = InvoiceBadge;
                    switch (Invoice.Invoice.PaymentType)
                    {
                        case "CASH":
                            InvoiceBadge = "paid_cash_badge";
                            break;
                        case "CHEQUE":
                            InvoiceBadge = "paid_check_badge";
                            break;
                        case "CREDIT CARD":
                            InvoiceBadge = "paid_cc_badge";
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Kept together with IsCollected. Both setters write IsCollectPaymentVisible, so it stays
        /// equal to IsSend &amp;&amp; !IsCollected whichever of the two changes last.
        /// </summary>
        public bool IsSend
        {
            get => _isSend;
            set
            {
                _isSend = value;
                RaisePropertyChanged(() => IsSend);
                IsCollectPaymentVisible = _isSend && !IsCollected;
            }
        }

        public bool IsDraftSend
        {
            get => _isDraftSend;
            set
            {
                _isDraftSend = value;
                RaisePropertyChanged(() => IsDraftSend);
            }
        }

        public bool IsCollected
        {
            get => _isCollected;
            set
            {
                _isCollected = value;
                RaisePropertyChanged(() => IsCollected);
                IsCollectPaymentVisible = IsSend && !_isCollected;
            }
        }

        public bool IsCollectPaymentVisible
        {
            get => _IsCollectPaymentVisible;
            set
            {
                _IsCollectPaymentVisible = value;
                RaisePropertyChanged(() => IsCollectPaymentVisible);
            }
        }

        public bool DisplayEditableMode
        {
            get => _displayEditableMode;
            set
            {
                _displayEditableMode = value;
                RaisePropertyChanged(() => DisplayEditableMode);
            }
        }

        public string InvoiceTitle
        {
            get => _invoiceTitle;
            set
            {
                _invoiceTitle = value;
                RaisePropertyChanged(() => InvoiceTitle);
            }
        }

        public string EditSave
        {
            get => _editSave;
            set
            {
                _editSave = value;
                RaisePropertyChanged(() => EditSave);
            }
        }

        public string DiscountViewText
        {
            get => _discountViewText;
            set
            {
                _discountViewText = value;
                RaisePropertyChanged(() => DiscountViewText);
            }
        }

        /// <summary>
        /// Copies the invoice model into the bound properties. Any DiscountType other than "AMOUNT"
        /// is treated as a percentage, including null. The Total read from the invoice is
        /// overwritten by the CalculateTotal call at the end, so the shown total is always
        /// recomputed from the current lines and discount.
        /// </summary>
        private void LoadInitialData()
        {
            CustomerName = Invoice.Invoice.CustomerName;
            ConsumerId = Invoice.Invoice.ConsumerId;
            DateFormatted = Invoice.Date;
            if (Invoice.Invoice.Date != null)
            {
                // Reformats the stored date into the MM/dd/yy text that DoSaveInvoice parses. When
                // the date is null, the previous DateToSave is kept.
                DateToSave = $"{Invoice.Invoice.Date:MM/dd/yy}";
            }
            Discount = Invoice.Invoice.Discount;
            IsPercentDiscount = Invoice.Invoice.DiscountType == "AMOUNT" ? false : true;
            Message = Invoice.Invoice.Message;
            Total = Invoice.Invoice.Total;
            InvoiceNumber = Invoice.Invoice.NumberFormat;
            LoadInvoiceServiceAndMaterialList();

            if (ViewMode)
            {
                if (string.IsNullOrEmpty(Message))
                {
                    Message = "No message set.";
                }
            }

            ShowMaterialTable = InvoiceMaterialList.Count > 0;
            CalculateTotal();
        }

        /// <summary>
        /// Removes every service line that carries a TaskId and keeps lines from pro services.
        /// Removal works on a copy because removing from the collection being enumerated would
        /// throw. The bound collection is then cleared and refilled, so the same instance stays
        /// bound to the view.
        /// </summary>
        private void RemoveTasksFromInvoiceServiceList()
        {
            MvxObservableCollection<InvoiceServiceItem> tmp = new MvxObservableCollection<InvoiceServiceItem>();
            tmp.AddRange(InvoiceServiceList);
            foreach (var item in InvoiceServiceList)
            {
                if (!string.IsNullOrEmpty(item.InvoiceLineData.TaskId))
                {
                    tmp.Remove(item);
                }
            }
            InvoiceServiceList.Clear();
            InvoiceServiceList.AddRange(tmp);
            RaisePropertyChanged(() => InvoiceServiceList);
        }

        /// <summary>
        /// Rebuilds Invoice.Invoice.InvoiceLine from the two bound lists, services first and then
        /// materials. It reuses each item's InvoiceLineData object, so the order on save follows
        /// this grouping and not the order in which the lines were loaded.
        /// </summary>
        private void AddToLineItemList()
        {
            var invoiceLine = new List<InvoiceLineData>();
            foreach (var service in InvoiceServiceList)
            {
                invoiceLine.Add(service.InvoiceLineData);
            }
            foreach (var material in InvoiceMaterialList)
            {
                invoiceLine.Add(material.InvoiceLineData);
            }
            Invoice.Invoice.InvoiceLine = invoiceLine;
        }

        /// <summary>
        /// Removal is marshalled to the main thread because the collection is bound to the UI. When
        /// the last service line is removed, the task error is set and the save button is disabled.
        /// </summary>
        private async Task DeleteInvoiceServiceItem(InvoiceServiceItem item)
        {
            InvokeOnMainThread(() => InvoiceServiceList.Remove(item));
            RaisePropertyChanged(() => InvoiceServiceList);
            UpdateServiceTable();
            CalculateTotal();
            if (InvoiceServiceList.Count == 0)
            {
                TaskError = "Please add at least one task";
                DisableSaveInvoiceButton();
            }
        }

        /// <summary>
        /// Materials have no minimum count, so removal only recomputes the total.
        /// </summary>
        private async Task DeleteInvoiceMaterialItem(InvoiceMaterial item)
        {
            InvokeOnMainThread(() => InvoiceMaterialList.Remove(item));
            RaisePropertyChanged(() => InvoiceMaterialList);
            CalculateTotal();
        }

        /// <summary>
        /// Requires a customer before services can be added. Before navigating, the current lists
        /// are written into the invoice, so the add-service screen sees the on-screen lines. A
        /// non-null result replaces the invoice and rebuilds the lists. A null result leaves the
        /// invoice untouched and IsNavigating set.
        /// </summary>
        private async Task DoAddService()
        {
            if (string.IsNullOrEmpty(CustomerName))
            {
                TaskError = "Please select a customer";
                return;
            }

            TaskError = string.Empty;
            AddToLineItemList();
            IsNavigating = true;
            var invoice = await _navigationService.Navigate<InvoiceAddServiceViewModel, HkInvoice, HkInvoice>(Invoice);
            if (invoice != null)
            {
                IsNavigating = false;
                Invoice = invoice;
                LoadInvoiceServiceAndMaterialList();
                UpdateServiceTable();
                CalculateTotal();
            }
        }

        /// <summary>
        /// Adds a blank material row with a zero price, so the total is unchanged until the user
        /// enters a price.
        /// </summary>
        private void DoAddMaterial()
        {
            var emptyMaterial = new InvoiceMaterial
            {
                MaterialName = "",
                MaterialPrice = decimal.Zero
            };
            InvoiceMaterialList.Add(emptyMaterial);
            RaisePropertyChanged(() => InvoiceMaterialList);
            CalculateTotal();
        }

        /// <summary>
        /// Shows the service table when at least one service line exists. Otherwise it shows the
        /// initial add-service button in its place.
        /// </summary>
        public void UpdateServiceTable()
        {
            var size = InvoiceServiceList.Count;
            if (size == 0)
            {
                DisplayInitialAddServiceButton = true;
                DisplayServiceTable = false;
            }
            else
            {
                DisplayInitialAddServiceButton = false;
                DisplayServiceTable = true;
            }
        }

        /// <summary>
        /// Rebuilds both bound lists from Invoice.Invoice.InvoiceLine. A line with a TaskId becomes
        /// a service without a quantity. A line with a ProServiceId becomes a service with its
        /// quantity. Any other line becomes a material. Each item records the ViewMode in effect
        /// now, so this must be called again after the mode changes.
        /// </summary>
        public void LoadInvoiceServiceAndMaterialList()
        {
            InvoiceServiceList.Clear();
            InvoiceMaterialList.Clear();
            foreach (var temp in Invoice.Invoice.InvoiceLine)
            {
                if (!string.IsNullOrEmpty(temp.TaskId))
                {
                    var serviceItem = new InvoiceServiceItem
                    {
                        InvoiceLineData = temp,
                        ServiceName = temp.Description,
                        ServicePrice = temp.Price,
                        IsViewMode = ViewMode
                    };
                    InvoiceServiceList.Add(serviceItem);
                    RaisePropertyChanged(() => InvoiceServiceList);
                }
                else if (!string.IsNullOrEmpty(temp.ProServiceId))
                {
                    var serviceItem = new InvoiceServiceItem
                    {
                        InvoiceLineData = temp,
                        ServiceName = temp.Description,
                        ServicePrice = temp.Price,
                        ServiceQuantity = temp.Quantity,
                        IsViewMode = ViewMode
                    };
                    InvoiceServiceList.Add(serviceItem);
                    RaisePropertyChanged(() => InvoiceServiceList);
                }
                else
                {
                    var materialItem = new InvoiceMaterial
                    {
                        InvoiceLineData = temp,
                        MaterialName = temp.Description,
                        MaterialPrice = temp.Price,
                        IsViewMode = ViewMode
                    };
                    InvoiceMaterialList.Add(materialItem);
                    RaisePropertyChanged(() => InvoiceMaterialList);
                }
            }
            UpdateServiceTable();
        }

        public string InvoiceNumber
        {
            get => _invoiceNumber;
            set
            {
                _invoiceNumber = value;
                RaisePropertyChanged(() => InvoiceNumber);
            }
        }

        public string SendInvoiceText
        {
            get => _sendInvoiceText;
            set
            {
                _sendInvoiceText = value;
                RaisePropertyChanged(() => SendInvoiceText);
            }
        }

        /// <summary>
        /// The message is capped at 200 characters for the counter. Both the counter text and its
        /// colour are recomputed on every change, null included.
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                SetProperty(ref _message, value);
                MessageCounter = Helper.SetTextCount(200, Message?.Length ?? 0);
                MessageCounterColor = Helper.SetTextCountColor(200, Message?.Length ?? 0);
            }
        }

        public string MessageCounter
        {
            get => _messageCounter;
            set
            {
                _messageCounter = value;
                RaisePropertyChanged(() => MessageCounter);
            }
        }

        public MvxColor MessageCounterColor
        {
            get => _messageCounterColor;
            set
            {
                SetProperty(ref _messageCounterColor, value);
                RaisePropertyChanged(() => MessageCounterColor);
            }
        }

        /// <summary>
        /// A non-empty name enables the save button and clears the customer error. Setting it to
        /// empty does not disable the button; DoSaveInvoice performs that check instead.
        /// </summary>
        public string CustomerName
        {
            get => _customerName;
            set
            {
                _customerName = value;

                if (!string.IsNullOrEmpty(_customerName))
                {
                    EnableSaveInvoiceButton();
                    CustomerNameError = string.Empty;
                }
                RaisePropertyChanged(() => CustomerName);
            }
        }

        public string CustomerNameError
        {
            get => _customerNameError;
            set
            {
                _customerNameError = value;

                RaisePropertyChanged(() => CustomerNameError);
            }
        }

        /// <summary>
        /// Always sets IsCashDiscount to the opposite value, so the two flags stay complementary
        /// once this setter has run. It then recomputes the total under the new discount type.
        /// </summary>
        public bool IsPercentDiscount
        {
            get => _isPercentDiscount;
            set
            {
                SetProperty(ref _isPercentDiscount, value);
                IsCashDiscount = _isPercentDiscount != true;
                CalculateTotal();
                RaisePropertyChanged(() => IsPercentDiscount);
            }
        }

        public bool IsCashDiscount
        {
            get => _isCashDiscount;
            set
            {
                SetProperty(ref _isCashDiscount, value);
                RaisePropertyChanged(() => IsCashDiscount);
            }
        }

        public bool ShowMaterialTable
        {
            get => _showMaterialTable;
            set
            {
                SetProperty(ref _showMaterialTable, value);
                RaisePropertyChanged(() => ShowMaterialTable);
            }
        }

        public MvxColor CashDiscountButtonColor
        {
            get => _cashDiscountButtonColor;
            set
            {
                SetProperty(ref _cashDiscountButtonColor, value);
                RaisePropertyChanged(() => CashDiscountButtonColor);
            }
        }

        public MvxColor PercentDiscountButtonColor
        {
            get => _percentDiscountButtonColor;
            set
            {
                SetProperty(ref _percentDiscountButtonColor, value);
                RaisePropertyChanged(() => PercentDiscountButtonColor);
            }
        }

        public MvxColor CashDiscountButtonTextColor
        {
            get => _cashDiscountButtonTextColor;
            set
            {
                SetProperty(ref _cashDiscountButtonTextColor, value);
                RaisePropertyChanged(() => CashDiscountButtonTextColor);
            }
        }

        public MvxColor PercentDiscountButtonTextColor
        {
            get => _percentDiscountButtonTextColor;
            set
            {
                SetProperty(ref _percentDiscountButtonTextColor, value);
                RaisePropertyChanged(() => PercentDiscountButtonTextColor);
            }
        }

        public MvxObservableCollection<InvoiceServiceItem> InvoiceServiceList
        {
            get => _invoiceServiceList;
            set
            {
                _invoiceServiceList = value;
                RaisePropertyChanged(() => InvoiceServiceList);
            }
        }

        public MvxObservableCollection<InvoiceMaterial> InvoiceMaterialList
        {
            get => _invoiceMaterialList;
            set
            {
                _invoiceMaterialList = value;
                RaisePropertyChanged(() => InvoiceMaterialList);
            }
        }

        /// <summary>
        /// Picking a date updates both the display text in ViewConstants.CultureInfo and the
        /// MM/dd/yy text used when saving.
        /// </summary>
        public DateTime DateSelected
        {
            get => _dateSelected;
            set
            {
                SetProperty(ref _dateSelected, value);
                DateFormatted = DateSelected.ToString("d", ViewConstants.CultureInfo);
                DateToSave = $"{DateSelected:MM/dd/yy}";
                RaisePropertyChanged(() => DateSelected);
            }
        }

        /// <summary>
        /// An empty value falls back to today's date. The nested assignment re-enters this setter
        /// once with a non-empty value, so the recursion stops there.
        /// </summary>
        public string DateFormatted
        {
            get => _dateFormatted;
            set
            {
                SetProperty(ref _dateFormatted, value);

                if (string.IsNullOrEmpty(DateFormatted))
                {
                    DateToSave = $"{DateSelected:MM/dd/yy}";
                    DateFormatted = DateTime.Now.ToString("d", ViewConstants.CultureInfo);
                }

                RaisePropertyChanged(() => DateFormatted);
            }
        }

        public string DateToSave
        {
            get => _dateToSave;
            set
            {
                SetProperty(ref _dateToSave, value);
                RaisePropertyChanged(() => DateToSave);
            }
        }

        #region ButtonConfig

        public bool DisplayServiceTable
        {
            get => _displayServiceTable;
            set
            {
                SetProperty(ref _displayServiceTable, value);
                RaisePropertyChanged(() => DisplayServiceTable);
            }
        }

        public bool DisplayInitialAddServiceButton
        {
            get => _displayInitialAddServiceButton;
            set
            {
                SetProperty(ref _displayInitialAddServiceButton, value);
                RaisePropertyChanged(() => DisplayInitialAddServiceButton);
            }
        }

        public bool SaveInvoiceButton
        {
            get => _saveInvoiceButton;
            set
            {
                // For an invoice whose type is "sent", the button is always forced on, whatever
                // value is passed in.
                if (InvoiceType == "sent")
                {
                    value = true;
                }
                SetProperty(ref _saveInvoiceButton, value);
                RaisePropertyChanged(() => SaveInvoiceButton);
            }
        }

        public MvxColor SaveInvoiceButtonColor
        {
            get => _saveInvoiceButtonColor;
            set
            {
                SetProperty(ref _saveInvoiceButtonColor, value);
                RaisePropertyChanged(() => SaveInvoiceButtonColor);
            }
        }
        #endregion

        /// <summary>
        /// Each change also refreshes TotalFormatted as currency text in ViewConstants.CultureInfo.
        /// ApplyDiscount writes Total again after CalculateTotal, so the formatted text ends up
        /// showing the discounted amount.
        /// </summary>
        public decimal Total
        {
            get => _total;
            set
            {
                _total = value;
                RaisePropertyChanged(() => Total);
                TotalFormatted = string.Format(ViewConstants.CultureInfo, "{0:C}", Total);
            }
        }

        public string TotalFormatted
        {
            get => _totalFormatted;
            set
            {
                _totalFormatted = value;
                RaisePropertyChanged(() => TotalFormatted);
            }
        }

        /// <summary>
        /// Each change recomputes the total and updates the discount summary text. It is normally
        /// set through DiscountString or LoadInitialData.
        /// </summary>
        public decimal Discount
        {
            get => _discount;
            set
            {
                SetProperty(ref _discount, value);
                CalculateTotal();
                SetDiscountText();
                RaisePropertyChanged(() => Discount);
            }
        }

        public string DiscountString
        {
            get => _discountString;
            set
            {
                _discountString = value;
                // An empty entry, a lone "." or text that does not parse is treated as zero so that
                // partial typing is accepted. Any other text is parsed with the invariant culture, so
                // "." is the decimal separator, e.g. "12.5" becomes 12.5.
                if (string.IsNullOrEmpty(_discountString) || _discountString == ".")
                {
                    Discount = decimal.Zero;
                }
                else
                {
                    Discount = decimal.TryParse(_discountString, NumberStyles.Number,
                        CultureInfo.InvariantCulture, out var parsed) ? parsed : decimal.Zero;
                }
                RaisePropertyChanged(() => DiscountString);
            }
        }

        public string DiscountError
        {
            get => _discountError;
            set
            {
                SetProperty(ref _discountError, value);
                RaisePropertyChanged(() => DiscountError);
            }
        }

        public string TaskError
        {
            get => _taskError;
            set
            {
                SetProperty(ref _taskError, value);
                RaisePropertyChanged(() => TaskError);
            }
        }

        /// <summary>
        /// Sums each material's MaterialPrice and each service's ServiceTotal, then lets
        /// ApplyDiscount reduce the result. For example, services of 100 and materials of 20 give
        /// 120. A cash discount of 20 leaves 100, and a 10 percent discount leaves 108.
        /// </summary>
        public void CalculateTotal()
        {
            decimal serviceTotal = 0,
                materialTotal = 0;

            foreach (var material in InvoiceMaterialList)
            {
                materialTotal += material.MaterialPrice;
            }

            foreach (var service in InvoiceServiceList)
            {
                serviceTotal += service.ServiceTotal;
            }

            Total = serviceTotal + materialTotal;
            ApplyDiscount();
            RaisePropertyChanged(() => Total);
        }

        /// <summary>
        /// When Discount is zero, the text is left as it was. Otherwise the currency form is used
        /// if DiscountType equals UiStrings.invoice_amount, and the percent form for any other
        /// type.
        /// </summary>
        private void SetDiscountText()
        {
            if (Discount != decimal.Zero)
                DiscountViewText = Invoice.Invoice.DiscountType == UiStrings.invoice_amount
                    ? UiStrings.currency_symbol + Discount + " " + UiStrings.discount_applied + "."
                    : Discount + "% " + UiStrings.discount_applied + ".";
        }

        /// <summary>
        /// Checks the discount against the undiscounted total already in Total. On failure it sets
        /// DiscountError, disables saving and leaves Total undiscounted. A cash discount larger
        /// than the total fails, as does a percentage above 100. Otherwise the discount is
        /// subtracted, either as an amount or as Total * Discount / 100. When neither flag is set,
        /// the percentage branch runs.
        /// </summary>
        public void ApplyDiscount()
        {
            
               if (IsCashDiscount && Discount > Total)
                {
                    DiscountError = "Total greater than Discount";
                    DisableSaveInvoiceButton();
                    return;
                }
                else if (IsPercentDiscount && Discount > 100)
                {
                    DiscountError = "Percent cant be greater than 100";
                    DisableSaveInvoiceButton();
                    return;
                }
                else
                {
                    DiscountError = string.Empty;
                    EnableSaveInvoiceButton();
                    if (IsCashDiscount)
                        Total -= Discount;
                    else
                    {
                        var discount = (Total * Discount) / 100;
                        Total -= discount;
                    }
                }
           

        }

        /// <summary>
        /// The enabled flag and the button colour always change together. Keep these two methods as
        /// the only place where they are set.
        /// </summary>
        private void EnableSaveInvoiceButton()
        {
            SaveInvoiceButton = true;
            SaveInvoiceButtonColor = ViewConstants.ColorCarnation;
        }

        private void DisableSaveInvoiceButton()
        {
            SaveInvoiceButton = false;
            SaveInvoiceButtonColor = ViewConstants.ColorCarnationDisabled;
        }
    }
}
