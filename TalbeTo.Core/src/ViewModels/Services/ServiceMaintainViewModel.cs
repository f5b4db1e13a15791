using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;

namespace TalbeTo.Core.ViewModels.Services
{
    /// <summary>
    /// Runs in three modes: create when opened without a parameter, view when Prepare gets an
    /// invoice, and edit when switched to from view.
    /// </summary>
    public class ServiceMaintainViewModel : BaseViewModel<HkInvoice, HkInvoice>
    {
        private readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        private readonly IMemoryCacheService _cacheService;
        private readonly IMvxMessenger _messenger;
        private readonly IInvoiceService _invoiceService;

        private bool _viewMode;
        private bool _editMode;
        private bool _saveButton;
        private bool _isNotPreCanned;

        public string TabViewTitle => UiStrings.view_service;
        public string TabEditTitle => UiStrings.edit_service;
        public string TabCreateTitle => UiStrings.add_new_service;

        public IMvxCommand CancelServiceCommand { get; }
        public IMvxAsyncCommand SaveServiceCommand { get; }
        public IMvxAsyncCommand DeleteServiceCommand { get; }
        public IMvxCommand AddToInvoiceCommand { get; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public HkService ProService { get; private set; }

        public string NavBarViewRightText { get; set; } = UiStrings.edit;
        public string NavBarEditRightText { get; set; } = UiStrings.save;

        public readonly string StringTaskName = UiStrings.name_service;
        public readonly string StringTaskDescription = UiStrings.description_service;
        
        HkInvoice Invoice = new HkInvoice();

        public ServiceMaintainViewModel(IMvxNavigationService navigationService, IDialogService dialogService, IMemoryCacheService cacheService,
            IInvoiceService invoiceService, IMvxMessenger messenger)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _cacheService = cacheService;
            _invoiceService = invoiceService;
            _messenger = messenger;
            SaveServiceCommand = new MvxAsyncCommand(DoSaveService);
            DeleteServiceCommand = new MvxAsyncCommand(DoDeleteService);
            AddToInvoiceCommand = new MvxCommand(DoAddToInvoice);
            CancelServiceCommand = new MvxCommand(DoCancelService);
            NavBarRightActionCommand = new MvxAsyncCommand(DoSaveService);
            AddValidationRules();
            // Create mode starts from a blank service owned by the cached professional; Prepare
            // replaces it when a service is passed in.
            string currProfessionalId = _cacheService.Get<string>(LanlaRia.Core.Services.Interfaces.Keys.ProId);
            ProService = new HkService(currProfessionalId);
            // Sets the initial 200-character counter; TaskDescription is still empty here, so it
            // starts at zero.
            TaskDescriptionCounter = Helper.SetTextCount(200, TaskDescription?.Length ?? 0);
            TaskDescriptionCounterColor = Helper.SetTextCountColor(200, TaskDescription?.Length ?? 0);
        }

        private void DoAddToInvoice()
        {
            InvoiceLineData invoiceLineData = new InvoiceLineData();
            // A new service has no ProServiceId yet, so ServiceId is used for the invoice line
            // instead.
            invoiceLineData.ProServiceId = ProService.ProService.ProServiceId;
            if (string.IsNullOrEmpty(ProService.ProService.ProServiceId))
            {
                invoiceLineData.ProServiceId = ProService.ServiceId;
            }
            invoiceLineData.Description = ProService.ProService.Description;
            invoiceLineData.Price = ProService.ProService.Price;
            // Quantity is sent as a string with two decimals and '.' as the separator whatever the
            // device culture, for example 1.5 becomes "1.50".
            invoiceLineData.Quantity = ProService.ProService.Quantity.ToString("0.00", CultureInfo.InvariantCulture);
            // Appends to any lines the invoice already has rather than replacing them.
            List<InvoiceLineData> invoiceLines = Invoice.Invoice.InvoiceLine ?? new List<InvoiceLineData>();
            invoiceLines.Add(invoiceLineData);
            Invoice.Invoice.InvoiceLine = invoiceLines;
            // The invoice screen gets the line through the messenger; this screen stays open.
            _messenger.Publish(new AddToInvoiceMessage(this, Invoice));
        }

        private async Task DoDeleteService()
        {
            List<string> deleteServiceList = new List<string>();
            deleteServiceList.Add(ProService.ProService.ProServiceId);
            RemoveServiceRequestData removeServiceRequestData = new RemoveServiceRequestData();
            removeServiceRequestData.ProServiceIds = deleteServiceList;
            try
            {
                // Only the close is skipped on failure; the service is not marked deleted and the
                // user sees no error.
                await _invoiceService.RemoveProServices(removeServiceRequestData);
                await _navigationService.Close(this);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                IsBusy = false;
            }
        }
        
        /// <summary>
        /// Doubles as the nav bar action: in view mode it only switches to edit, in edit mode it
        /// saves and returns to view, otherwise it creates and closes.
        /// </summary>
        private async Task DoSaveService()
        {
            IsBusy = true;
            //Set Data
            ProService.ProService.Details = TaskDescription;
            ProService.ProService.Description = TaskName;
            // An empty or "." field cannot be read as a number, so nothing is saved and the busy
            // flag is cleared.
            if (!decimal.TryParse(Quantity ?? "0", NumberStyles.Number, CultureInfo.InvariantCulture, out decimal quantity)
                || !decimal.TryParse(UnitPrice ?? "0", NumberStyles.Number, CultureInfo.InvariantCulture, out decimal price))
            {
                IsBusy = false;
                return;
            }
            ProService.ProService.Quantity = quantity;
            ProService.ProService.Price = price;
            ProService.ProService.Status = "ACTIVE";

            // The fields are copied onto the model before this mode check, so in view mode they
            // hold the values just loaded and nothing changes.
            if (ViewMode)
            {
                EditMode = true;
                DisplayEditableMode = true;
                ViewMode = false;
                IsBusy = false;
                return;
            }

            if (EditMode)
            {
                try
                {
                    var result = await _invoiceService.SaveProService(ProService.ProService);
                    // The server's returned copy replaces the local model, so later saves carry
                    // any ids it assigned.
                    ProService.ProService = result.Message;
                    SetSavedData();
                    IsNotPrecanned = true;
                    ViewMode = true;
                    EditMode = false;
                    DisplayEditableMode = false;
                    IsBusy = false;
                    return;
                }
                catch (Exception e)
                {
                    // A failed edit save falls through to the create path below and tries the save
                    // again.
                    Console.WriteLine(e);
                    IsBusy = false;
                }
            }

            try
            {
                // The saved service goes back to the list screen in Invoice so it can search for
                // the new entry.
                Invoice.ProService = ProService;
                await _invoiceService.SaveProService(ProService.ProService);
                await _navigationService.Close(this, Invoice);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                IsBusy = false;
            }
        }

        private void DoCancelService()
        {
            if (EditMode)
            {
                ViewMode = true;
                EditMode = false;
                DisplayEditableMode = false;
            }
            else  _navigationService.Close(this);
        }

        public bool ViewMode {
            get => _viewMode;
            set {
                _viewMode = value;
                // Entering view mode reloads the fields from the model and drops any unsaved
                // edits.
                if (ViewMode)
                {
                    LoadInitialData();
                }
                RaisePropertyChanged(() => ViewMode);
            }
        }
        
        public bool EditMode {
            get => _editMode;
            set {
                _editMode = value;
                // Any mode change re-checks the precanned flag; since that check only ORs, the
                // flag never goes back to false.
                SetPrecannedMode();
                RaisePropertyChanged(() => EditMode);
            }
        }

        private string _taskName = string.Empty;

        public string TaskName {
            get => _taskName;
            set {
                SetProperty(ref _taskName, value);
                ValidationResult result = Helper.Validator.Validate(() => TaskName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(TaskName));
                EnableSaveButton();
            }
        }

        private string _taskDescriptionCounter = string.Empty;

        public string TaskDescriptionCounter {
            get => _taskDescriptionCounter;
            set {
                _taskDescriptionCounter = value;
                RaisePropertyChanged(() => TaskDescriptionCounter);
            }
        }

        private MvxColor _taskDescriptionCounterColor = ViewConstants.ColorLightGrey;

        public MvxColor TaskDescriptionCounterColor {
            get => _taskDescriptionCounterColor;
            set {
                SetProperty(ref _taskDescriptionCounterColor, value);
                RaisePropertyChanged(() => TaskDescriptionCounterColor);
            }
        }
        private string _taskDescription = string.Empty;

        public string TaskDescription {
            get => _taskDescription;
            set {
                SetProperty(ref _taskDescription, value);
                ValidationResult result = Helper.Validator.Validate(() => TaskDescription);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(TaskDescription));
                EnableSaveButton();
                TaskDescriptionCounter = Helper.SetTextCount(200, TaskDescription?.Length ?? 0);
                TaskDescriptionCounterColor = Helper.SetTextCountColor(200, TaskDescription?.Length ?? 0);
            }
        }
        //validation hack
        private decimal EmptyFieldCheck()
        {
            // A lone "." is what the field holds partway through typing a decimal; the last total
            // is kept until a number follows.
            if(_quantity== "." || _unitPrice== ".")
            {
                return Convert.ToDecimal(Total, CultureInfo.InvariantCulture);
            }
            if (string.IsNullOrEmpty(_quantity) && string.IsNullOrEmpty(_unitPrice))
            {
                // Both fields empty: the total is 0.
                return Convert.ToDecimal("0", CultureInfo.InvariantCulture) * Convert.ToDecimal("0", CultureInfo.InvariantCulture);
            }
            else if (string.IsNullOrEmpty(_quantity) || string.IsNullOrEmpty(_unitPrice))
            {
                // The other field times an empty one is 0, whatever the other field holds.
                return decimal.Zero;
            }
            // Text that is not a number (e.g. "-" or "1.2.3") counts as 0 instead of throwing.
            decimal.TryParse(Quantity, NumberStyles.Number, CultureInfo.InvariantCulture, out var quantity);
            decimal.TryParse(UnitPrice, NumberStyles.Number, CultureInfo.InvariantCulture, out var unitPrice);
            return quantity * unitPrice;
        }

        private string _quantity = "1.00";

        public string Quantity {
            get => _quantity;
            set {
                _quantity = value;
                decimal totalCheck = EmptyFieldCheck();
                // Total has two decimals and an invariant format, for example quantity 2.5 times
                // price 3.333 is 8.3325, which becomes "8.33".
                Total = Math.Round(totalCheck, 2).ToString("0.00", CultureInfo.InvariantCulture);
                RaisePropertyChanged(() => Quantity);
            }
        }

        private string _unitPrice = "0.00";

        public string UnitPrice {
            get => _unitPrice;
            set {
                _unitPrice = value;
                decimal totalCheck = EmptyFieldCheck();
                Total = Math.Round(totalCheck, 2).ToString("0.00", CultureInfo.InvariantCulture);
                RaisePropertyChanged(() => UnitPrice);
            }
        }

        private string _total = "0.00";

        public string Total {
            get => _total;
            set {
                _total = value;
                RaisePropertyChanged(() => Total);
            }
        }

        public bool SaveButton {
            get => _saveButton;
            set {
                SetProperty(ref _saveButton, value);
                RaisePropertyChanged(() => SaveButton);
            }
        }
        
        public bool IsNotPrecanned {
            get => _isNotPreCanned;
            set {
                SetProperty(ref _isNotPreCanned, value);
                RaisePropertyChanged(() => IsNotPrecanned);
            }
        }

        private bool _displayEditableMode = true;
        public bool DisplayEditableMode {
            get => _displayEditableMode;
            set {
                _displayEditableMode = value;
                RaisePropertyChanged(() => DisplayEditableMode);
            }
        }

        private MvxColor _saveButtonColor = ViewConstants.ColorCarnationDisabled;

        public MvxColor SaveButtonColor {
            get => _saveButtonColor;
            set {
                SetProperty(ref _saveButtonColor, value);
                RaisePropertyChanged(() => SaveButtonColor);
            }
        }

        private void AddValidationRules()
        {
            Helper.Validator.AddRequiredRule(() => TaskName, UiStrings.service_name_empty);
            Helper.Validator.AddRequiredRule(() => TaskDescription, UiStrings.service_description_empty);
        }

        private void EnableSaveButton()
        {
            // Needs both the stored per-field errors and a fresh check of every rule, since the
            // dictionary only holds fields edited so far.
            SaveButton = Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0;
            SaveButtonColor = SaveButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
        }

        /// <summary>
        /// Runs only when a service is passed in, so the screen opens in view mode on that service.
        /// </summary>
        public override void Prepare(HkInvoice parameter)
        {
            Invoice = parameter;
            ProService = Invoice.ProService;
            ViewMode = true;
            SetPrecannedMode();
        }

        private void LoadInitialData()
        {
            TaskName = ProService.Description;
            TaskDescription = ProService.Details;
            Quantity = ProService.ProService.Quantity.ToString("0.00", CultureInfo.InvariantCulture);
            UnitPrice = ProService.ProService.Price.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private void SetSavedData()
        {
            ProService.Details = TaskDescription;
            ProService.Description = TaskName;
            ProService.ProService.Quantity = Convert.ToDecimal(Quantity, CultureInfo.InvariantCulture);
            ProService.ProService.Price = Convert.ToDecimal(UnitPrice, CultureInfo.InvariantCulture);
        }

        //Visibility Code
        private void SetPrecannedMode()
        {
            // Uses |= so that once set, the flag stays true; a service with a ProServiceId is
            // treated as the professional's own rather than a stock service.
            IsNotPrecanned |= !string.IsNullOrEmpty(ProService.ProService.ProServiceId);
        }
    }
}
