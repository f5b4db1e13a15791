/*
 * Drives a form that creates or edits a professional's customer record and hands the result back
 * as the customer of an invoice. The constructor sets up a blank customer tied to the cached pro
 * id. When Prepare is called with an invoice, it switches to edit mode and copies that invoice's
 * customer into the form. Each bound property setter validates its own field, writes the value
 * into ProCustomer and recomputes whether saving is allowed. Saving checks the state choice,
 * geocodes the address, posts the customer to the service, closes the screen returning the invoice
 * and publishes refresh messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;
using Xamarin.Essentials;
using static LanlaRia.Core.Services.Interfaces.Keys;

namespace TalbeTo.Core.ViewModels.Customers
{
    /// <summary>
    /// Takes and returns an HkInvoice, so the invoice workflow receives an invoice back when this
    /// screen closes, whether by save or by cancel.
    /// </summary>
    public class CustomerCreateEditViewModel : CyveVia.Core.ViewModels.Base.BaseViewModel<HkInvoice, HkInvoice>
    {
        private readonly IStaticDataService _staticService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ICustomerService _customerService;
        private readonly IMemoryCacheService _cacheService;
        public readonly IDialogService _dialogService;
        public readonly IMvxMessenger _messenger;

        /// <summary>
        /// Label texts exposed for the view to show beside each input.
        /// </summary>
        public readonly string StringName = UiStrings.first_name;
        public readonly string StringLastName = UiStrings.last_name;
        public readonly string StringStreetAddress = UiStrings.street_address;
        public readonly string StringCity = UiStrings.city;
        public readonly string StringZipCode = UiStrings.zip_code;
        public readonly string StringState = UiStrings.state;
        public readonly string StringEmail = CyveVia.Core.Resources.UiStrings.EmailAddress;
        public readonly string StringMobileNumber = UiStrings.mobile_number;
        /// <summary>
        /// False for a new customer and set to true only by Prepare, which also changes the heading
        /// text and whether RefreshCustomerMessage is published after a save.
        /// </summary>
        public bool IsEditMode = false;

        /// <summary>
        /// State dropdown entries as code and display-name pairs, with the placeholder entry placed
        /// first by LoadDropdownsAsync.
        /// </summary>
        private List<ElsariaTuple<string, string>> _customerState;
        /// <summary>
        /// Item1 is the state code written into the address, and Item2 is the display name used in
        /// the geocoding query.
        /// </summary>
        private Tuple<string, string> _customerStateSelected;
        private string _customerName = string.Empty;
        private string _customerLastName = string.Empty;
        private string _customerStreetAddress = string.Empty;
        private string _customerCity = string.Empty;
        private string _customerZip = string.Empty;
        private string _customerEmail = string.Empty;
        private string _customerMobileNumber = string.Empty;
        private string _chooseCustomerStateError = string.Empty;
        private bool _saveCustomerButton;
        /// <summary>
        /// The save button starts disabled, and EnableSaveButton turns it on only once every
        /// validation rule passes.
        /// </summary>
        private MvxColor _saveCustomerButtonColor = ViewConstants.ColorCarnationDisabled;
        private string _notes = string.Empty;
        private string _notesCounter = string.Empty;
        private MvxColor _notesCounterColor = ViewConstants.ColorLightGrey;

        public IMvxCommand SaveCustomerCommand { get; }
        public IMvxCommand CancelCustomerCommand { get; }
        public ProCustomerData ProCustomer { get; private set; }
        public HkInvoice Invoice { get; private set; }

        public CustomerCreateEditViewModel(IStaticDataService staticService, IMvxNavigationService navigationService,
            ICustomerService customerService, IMemoryCacheService cacheService, IDialogService dialogService,
            IMvxMessenger messenger)
        {
            _staticService = staticService;
            _navigationService = navigationService;
            _customerService = customerService;
            _cacheService = cacheService;
            _dialogService = dialogService;
            _messenger = messenger;
            SaveCustomerCommand = new MvxCommand(DoSaveCustomer);
            CancelCustomerCommand = new MvxCommand(DoCancelCustomer);
            // Order matters here: the rules must exist before any setter validates, and the state
            // list must be loaded before Prepare searches it for the invoice's state.
            AddValidationRules();
            LoadDropdownsAsync();

            IsEditMode = false;
            ProCustomer = new ProCustomerData();
            // A new customer gets the pro id from the memory cache under the ProId key, and a
            // fresh invoice is built from the same id, so cancelling in create mode returns this
            // blank invoice.
            ProCustomer.ProId = _cacheService.Get<string>(ProId);
            Invoice = new HkInvoice(_cacheService.Get<string>(ProId));
        }

        /// <summary>
        /// Fills the backing fields directly instead of going through the setters, so no per-field
        /// validation runs here. Only CustomerName is validated explicitly, and then
        /// EnableSaveButton runs every rule at once. Identity fields such as ProCustomerId and
        /// ConsumerId are copied onto the existing ProCustomer object rather than replacing it.
        /// </summary>
        public override void Prepare(HkInvoice parameter) {
            IsEditMode = true;
            Invoice = parameter;
            ProCustomer.IsRegisteredUser = parameter.ProCustomer.IsRegisteredUser;
            ProCustomer.ProId = parameter.ProCustomer.ProId;
            ProCustomer.ProCustomerId = parameter.ProCustomer.ProCustomerId;
            ProCustomer.ConsumerId = parameter.ProCustomer.ConsumerId;
            ProCustomer.ConsumerUserId = parameter.ProCustomer.ConsumerUserId;
            _customerName = parameter.ProCustomer.FirstName;
            ProCustomer.FirstName = _customerName;
            _customerLastName = parameter.ProCustomer.LastName;
            ProCustomer.LastName = _customerLastName;
            _customerZip = parameter.ProCustomer.Address?.Zip;
            ProCustomer.Address.Zip = _customerZip;
            _customerCity = parameter.ProCustomer.Address?.City;
            ProCustomer.Address.City = _customerCity;
            _customerEmail = parameter.ProCustomer.Email;
            ProCustomer.Email = _customerEmail;
            _customerStreetAddress = parameter.ProCustomer.Address?.Street;
            ProCustomer.Address.Street = _customerStreetAddress;
            _customerMobileNumber = parameter.ProCustomer.Phone;
            ProCustomer.Phone = _customerMobileNumber;
            _chooseCustomerStateError = "";
            _notes = parameter.ProCustomer.Notes;
            ProCustomer.Notes = _notes;
            // Matches the stored state code against the dropdown codes. If the code is missing or
            // not in the list, the selection stays null, and DoSaveCustomer later shows the state
            // error instead of saving. A code that matches an entry yields a selection holding
            // that code and the entry's display name.
            var customer = CustomerState.Find(s => s.Item1 == parameter.ProCustomer.Address?.State);
            var name = customer?.Item2;
            _customerStateSelected = customer == null ? null : new ElsariaTuple<string, string>(parameter.ProCustomer.Address?.State, name);
            ProCustomer.Address.State = parameter.ProCustomer.Address?.State;
            var result = Helper.Validator.Validate(() => CustomerName);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerName));
            EnableSaveButton();
        }

        /// <summary>
        /// Heading text for the screen, chosen from IsEditMode.
        /// </summary>
        public string CreateOrEditString => IsEditMode ? UiStrings.customer_edit_string : UiStrings.customer_create_string;

        private void DoSaveCustomer() {
            // Both the placeholder entry, whose code is UiStrings.Zero, and no selection at all
            // count as missing. The null-conditional keeps the first test from throwing when
            // nothing is selected.
            if (CustomerStateSelected?.Item1 == UiStrings.Zero || CustomerStateSelected == null) {
                ChooseCustomerStateError = UiStrings.state_empty;
                return;
            }

            // SaveCustomer's task is not awaited, so this method returns once the save has
            // started; failures are handled inside SaveCustomer itself.
            SaveCustomer();
        }

        /// <summary>
        /// Best effort: any exception during the lookup is written to the console and swallowed, so
        /// the save goes on without coordinates. The query uses the state's display name rather
        /// than its code, giving for example "1 Main St, Springfield, &lt;state name&gt;, 12345".
        /// </summary>
        private async Task InitLatitudeAndLongitude() {
            try {
                // Use Geocoding to look up the coordinates of the address.
                var address = ProCustomer.Address.Street + ", " + ProCustomer.Address.City + ", " +
                              CustomerStateSelected.Item2 + ", " +
                              ProCustomer.Address.Zip;
                var locations = await Geocoding.GetLocationsAsync(address);
                // Only the first candidate is used; when there are no candidates, LocationData is
                // left unchanged.
                var location = locations?.FirstOrDefault();

                // If the location found was correct, we store coordinates in our customer
                if (location != null) {
                    ProCustomer.LocationData = new LocationData();
                    ProCustomer.LocationData.Latitude = (decimal) location.Latitude;
                    ProCustomer.LocationData.Longitude = (decimal) location.Longitude;
                }
            }
            catch (Exception exception) {
                Console.WriteLine(exception);
            }
        }
        
        private async Task SaveCustomer() {
            // The button is disabled before any awaited work, so further taps cannot start a
            // second save while this one runs.
            IsBusy = true;
            SaveCustomerButton = false;
            SaveCustomerButtonColor = ViewConstants.ColorCarnationDisabled;
            // Try to init
            await InitLatitudeAndLongitude();
            try {
                var result = await _customerService.SaveProCustomer(ProCustomer);
                
                // Update invoice object, since we come from invoice workflow
                Invoice.ProCustomer = ProCustomer;

                // Closing passes the invoice back to the caller. The home customer list is
                // refreshed in both modes, and edit mode also publishes the edited customer so
                // other screens showing it can update.
                await _navigationService.Close(this, Invoice);
                _messenger.Publish(new RefreshHomeCustomersMessage(this));
                if (IsEditMode) {
                    _messenger.Publish(new RefreshCustomerMessage(this, ProCustomer));
                }
            }
            catch (Exception exception) {
                // On failure the button is re-enabled and shown in the active colour so the user
                // can retry. The API client turns the exception into an error response, whose
                // formatted text is shown in an alert marshalled to the main thread.
                IsBusy = false;
                SaveCustomerButton = true;
                SaveCustomerButtonColor = ViewConstants.ColorCarnation;
                var errorResponse = ApiClient.Instance.HandleApiException(exception);
                InvokeOnMainThread(() => ShowCustomerSaveFailedAlert(errorResponse.GetFormattedString()));
            }
        }

        /// <summary>
        /// Uses the customer_saved text as both title and message.
        /// </summary>
        protected void ShowCustomerSavedAlert() {
            _dialogService.Alert(UiStrings.customer_saved,
                UiStrings.customer_saved,
                UiStrings.Ok);
        }
        
        /// <summary>
        /// The caller supplies the message text; SaveCustomer passes the formatted API error.
        /// </summary>
        protected void ShowCustomerSaveFailedAlert(string message) {
            _dialogService.Alert(UiStrings.customer_save_failed,
                message,
                UiStrings.Ok);
        }

        private void DoCancelCustomer() {
            // Cancel returns the invoice unchanged in new mode. In edit mode it returns the
            // invoice object that was passed in.
            _navigationService.Close(this, Invoice);
        }
        
        /// <summary>
        /// Same pattern as the other text setters: store the value, validate only this property,
        /// merge the result into Helper.Errors under the property's name, mirror the value into
        /// ProCustomer, then recompute the save button.
        /// </summary>
        public string CustomerName {
            get => _customerName;
            set {
                SetProperty(ref _customerName, value);
                var result = Helper.Validator.Validate(() => CustomerName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerName));
                ProCustomer.FirstName = _customerName;
                EnableSaveButton();
            }
        }
        
        public string CustomerLastName {
            get => _customerLastName;
            set {
                SetProperty(ref _customerLastName, value);
                var result = Helper.Validator.Validate(() => CustomerLastName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerLastName));
                ProCustomer.LastName = _customerLastName;
                EnableSaveButton();
            }
        }

        public string CustomerStreetAddress {
            get => _customerStreetAddress;
            set {
                SetProperty(ref _customerStreetAddress, value);
                var result = Helper.Validator.Validate(() => CustomerStreetAddress);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerStreetAddress));
                // Writes into the customer's Address object rather than a top-level field, as the
                // city and zip setters do.
                ProCustomer.Address.Street = _customerStreetAddress;
                EnableSaveButton();
            }
        }
        public string CustomerCity {
            get => _customerCity;
            set {
                SetProperty(ref _customerCity, value);
                var result = Helper.Validator.Validate(() => CustomerCity);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerCity));
                ProCustomer.Address.City = _customerCity;
                EnableSaveButton();
            }
        }
        public string CustomerZip {
            get => _customerZip;
            set {
                SetProperty(ref _customerZip, value);
                var result = Helper.Validator.Validate(() => CustomerZip);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerZip));
                ProCustomer.Address.Zip = _customerZip;
                EnableSaveButton();
            }
        }

        public string CustomerEmail {
            get => _customerEmail;
            set {
                SetProperty(ref _customerEmail, value);
                var result = Helper.Validator.Validate(() => CustomerEmail);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerEmail));
                ProCustomer.Email = _customerEmail;
                EnableSaveButton();
            }
        }
        public string CustomerMobileNumber {
            get => _customerMobileNumber;
            set {
                SetProperty(ref _customerMobileNumber, value);
                var result = Helper.Validator.Validate(() => CustomerMobileNumber);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CustomerMobileNumber));
                ProCustomer.Phone = _customerMobileNumber;
                EnableSaveButton();
            }
        }
        /// <summary>
        /// Raises the change explicitly after SetProperty, so the dropdown refreshes when the list
        /// is assigned.
        /// </summary>
        public List<ElsariaTuple<string, string>> CustomerState {
            get => _customerState;
            set {
                SetProperty(ref _customerState, value);
                RaisePropertyChanged(() => CustomerState);
            }
        }
        /// <summary>
        /// Picking a state clears any earlier state error and stores the code in the address.
        /// Picking the placeholder stores UiStrings.Zero, which DoSaveCustomer rejects.
        /// </summary>
        public Tuple<string, string> CustomerStateSelected {
            get => _customerStateSelected;
            set {
                SetProperty(ref _customerStateSelected, value);
                ChooseCustomerStateError = "";
                ProCustomer.Address.State = _customerStateSelected.Item1;
                EnableSaveButton();
            }
        }

        /// <summary>
        /// DoSaveCustomer sets this to the state_empty text, and any new selection sets it back to
        /// empty.
        /// </summary>
        public string ChooseCustomerStateError {
            get => _chooseCustomerStateError;
            set {
                SetProperty(ref _chooseCustomerStateError, value);
                RaisePropertyChanged(() => ChooseCustomerStateError);
            }
        }
        
        /// <summary>
        /// Sorts the states by display name, then inserts the placeholder at the front unless the
        /// first entry already is the placeholder, so it appears only once. Despite the name, this
        /// runs synchronously inside the constructor.
        /// </summary>
        private void LoadDropdownsAsync() {
            var usStateList = _staticService.GetAllUsStates().OrderBy(x => x.Item2).ToList();
            var stateDropdownTuple = new ElsariaTuple<string, string>(UiStrings.Zero, UiStrings.choose_a_state);
            if (usStateList[0].Item2 != UiStrings.choose_a_state) {
                usStateList.Insert(0, stateDropdownTuple);
            }

            CustomerState = usStateList;
        }
        private void EnableSaveButton() {
            // Two checks are needed. Helper.Errors holds only the per-field results gathered so
            // far, while ValidateAll runs every rule, so a field the user never touched still
            // keeps the button off. A new form with only the first name typed stays disabled
            // because the other required rules fail.
            SaveCustomerButton = Helper.Errors.Count == 0 &&  Helper.Validator.ValidateAll().ErrorList.Count == 0;
            SaveCustomerButtonColor = SaveCustomerButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;;
        }

        public bool SaveCustomerButton {
            get => _saveCustomerButton;
            set {
                SetProperty(ref _saveCustomerButton, value);
                RaisePropertyChanged(() => SaveCustomerButton);
            }
        }
        public MvxColor SaveCustomerButtonColor {
            get => _saveCustomerButtonColor;
            set {
                SetProperty(ref _saveCustomerButtonColor, value);
                RaisePropertyChanged(() => SaveCustomerButtonColor);
            }
        }
        /// <summary>
        /// 200 is the notes limit passed to Helper for the counter text and its colour, and a null
        /// note counts as length 0. Notes has no validation rule and does not call
        /// EnableSaveButton.
        /// </summary>
        public string Notes {
            get => _notes;
            set {
                SetProperty(ref _notes, value);
                NotesCounter = Helper.SetTextCount(200, Notes?.Length ?? 0);
                NotesCounterColor = Helper.SetTextCountColor(200, Notes?.Length ?? 0);
                ProCustomer.Notes = _notes;
            }
        }
        public string NotesCounter {
            get => _notesCounter;
            set {
                // Assigns and raises the change without SetProperty, so a notification fires even
                // when the text has not changed.
                _notesCounter = value;
                RaisePropertyChanged(() => NotesCounter);
            }
        }
        public MvxColor NotesCounterColor {
            get => _notesCounterColor;
            set {
                SetProperty(ref _notesCounterColor, value);
                RaisePropertyChanged(() => NotesCounterColor);
            }
        }
        
        /// <summary>
        /// Every field except notes gets a required rule. The state rule targets the CustomerState
        /// list, so the chosen state is checked separately in DoSaveCustomer. Email gets a second,
        /// format rule.
        /// </summary>
        private void AddValidationRules() {
            Helper.Validator.AddRequiredRule(() => CustomerName, UiStrings.customer_name_empty);
            Helper.Validator.AddRequiredRule(() => CustomerLastName, UiStrings.customer_last_name_empty);
            Helper.Validator.AddRequiredRule(() => CustomerStreetAddress, UiStrings.customer_street_address_empty);
            Helper.Validator.AddRequiredRule(() => CustomerCity, UiStrings.customer_city_empty);
            Helper.Validator.AddRequiredRule(() => CustomerZip, UiStrings.customer_zip_empty);
            Helper.Validator.AddRequiredRule(() => CustomerState, UiStrings.customer_state_empty);
            Helper.Validator.AddRequiredRule(() => CustomerEmail, UiStrings.customer_email_empty);
            Helper.Validator.AddRule(nameof(CustomerEmail), () =>
            {
                return RuleResult.Assert(Regex.Matches(CustomerEmail ,"^(([^<>()[\\]\\.,;:\\s@\"]+(\\.[^<>()[\\]\\.,;:\\s@\"]+)*)|(\".+\"))@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\])|(([a-zA-Z\\-0-9]+\\.)+[a-zA-Z]{2,}))$").Count != 0,  
                    CyveVia.Core.Resources.UiStrings.enter_valid_email
                );
            });
            Helper.Validator.AddRequiredRule(() => CustomerMobileNumber, UiStrings.customer_mobile_empty);
        }
    }
}
