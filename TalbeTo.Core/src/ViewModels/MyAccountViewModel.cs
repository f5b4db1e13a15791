/*
 * Lets the signed-in user edit their own account details and their business profile, then save
 * both. The constructor reads the user and pro ids from the cache, wires the commands and
 * registers validation rules. It then starts the dropdown, user, professional and category loads
 * without awaiting them, so they can finish in any order. Bound properties write straight into
 * userProfileData and proData, validate only that property, merge the result into Helper.Errors
 * and recompute whether Save is enabled. Saving geocodes the address, saves the professional
 * record, updates the employee and publishes UpdateProfileMessage; a changed email first asks for
 * confirmation and then signs the user out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Base.Shared;
using TalbeTo.Core.ViewModels.ChangePassword;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;
using Xamarin.Essentials;
using LocationData = LanlaRia.Core.Models.LocationData;

namespace TalbeTo.Core.ViewModels
{
    public class MyAccountViewModel : BaseSideMenuViewModel, INavigationBarViewModel
    {
        private readonly IProfessionalService _proService;
        private readonly IUserService _userService;
        private readonly IStaticDataService _staticService;
        private readonly string _userId;
        private readonly string _proId;
        /// <summary>
        /// Trimmed email as loaded from the profile; it stays null until LoadUserData succeeds, and
        /// while null ConfirmSaveData does nothing.
        /// </summary>
        private string existingEmployeeEmail;
        /// <summary>
        /// Backing list for the state picker, null until LoadDropdownsAsync assigns it.
        /// </summary>
        private List<ElsariaTuple<string, string>> _allStates;
        private List<ProviderType> _allProviders;

        public string TabTitle => "My Account Info";

        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavigateBackCommand { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public IMvxCommand ChangePasswordViewCommand { get; set; }
        public IMvxAsyncCommand SelectCategoriesCommand { get; set; }
        public string ImageFileName => null;
        public string BadgeCounter => null;
        public string NavBarRightText { get; set; } = "Save";

        //Models
        private UserProfileData userProfileData = new UserProfileData();
        private ProfessionalData proData = new ProfessionalData();
        /// <summary>
        /// Selected categories; replaced by LoadProData and by the result of the category screen,
        /// and sent back on the next save.
        /// </summary>
        private List<CategoryData> proCats = new List<CategoryData>();
        private List<Category> AllCategories = new List<Category>();
        private List<ProMediaData> proMedia = new List<ProMediaData>();

        public MyAccountViewModel(IMvxNavigationService navigationService, IMemoryCacheService cacheService,
            IDialogService dialogService, IUserService userService, IProfessionalService proService,
            IStaticDataService staticService) : base(navigationService, cacheService, dialogService)
        {
            _userId = _cacheService.Get<String>(Keys.UserId);
            _proId = _cacheService.Get<String>(Keys.ProId);
            _proService = proService;
            _userService = userService;
            _staticService = staticService;


            // Back is ignored while IsBusy, so the screen cannot be closed in the middle of a
            // save.
            NavigateBackCommand = new MvxAsyncCommand(async () =>
            {
                if (!IsBusy)
                {
                    await NavigationService.Close(this);
                }
            });

            NavBarRightActionCommand =
                new MvxAsyncCommand(ConfirmSaveData);

            ChangePasswordViewCommand = new MvxCommand(DoChangePassword);

            SelectCategoriesCommand = new MvxAsyncCommand(DoSelectCategories);

            // Rules must be registered before any bound setter runs, since every setter calls
            // Validate and EnableSaveButton calls ValidateAll.
            AddValidationRules();

            // None of these loads are awaited; each refreshes bindings itself when it completes,
            // and a failure in one does not stop the others.
            LoadDropdownsAsync();

            LoadUserData();

            LoadProData();

            LoadCategories();
        }

        /// <summary>
        /// Save is enabled only when no per-property error is recorded and a full ValidateAll also
        /// passes, so a field never edited but still empty keeps Save disabled. If Helper.Errors is
        /// null, the button keeps its current state.
        /// </summary>
        private void EnableSaveButton()
        {
            if (Helper.Errors != null)
            {
                SaveButton = Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0;
                SaveButtonColor = SaveButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
            }
        }

        private bool _saveButton = true;
        public bool SaveButton
        {
            get => _saveButton;
            set
            {
                // SetProperty already notifies on a real change; the explicit raise also notifies
                // when the value is unchanged.
                SetProperty(ref _saveButton, value);
                RaisePropertyChanged(() => SaveButton);
            }
        }

        private MvxColor _saveButtonColor = ViewConstants.ColorCarnation;
        public MvxColor SaveButtonColor
        {
            get => _saveButtonColor;
            set
            {
                SetProperty(ref _saveButtonColor, value);
                RaisePropertyChanged(() => SaveButtonColor);
            }
        }

        private async Task LoadCategories()
        {
            AllCategories = await _staticService.GetAllCategories();
        }

        /// <summary>
        /// Opens the category screen with the current selection and the full list. A null result
        /// keeps the existing selection, and a new selection lives only in memory until SaveData
        /// sends it.
        /// </summary>
        private async Task DoSelectCategories()
        {
            IsNavigating = true;
            CategoryListModel categoryList = new CategoryListModel();
            categoryList.SelectedCategories = proCats;
            categoryList.AllCategories = AllCategories;
            CategoryListModel result =
                await NavigationService.Navigate<CategoryListViewModel, CategoryListModel, CategoryListModel>(
                    categoryList);

            if (result != null)
            {
                proCats = result.SelectedCategories;
            }
        }

        /// <summary>
        /// Static deep-link descriptor for this screen, keyed by the route "myaccount".
        /// </summary>
        public static DeepLink DeepLinkInfo = new DeepLink("myaccount");

        private void DoChangePassword()
        {
            IsNavigating = true;
            // The user id is passed as the navigation parameter; the navigation task is not
            // awaited.
            NavigationService.Navigate<ChangePasswordViewModel, string>(_userId);
        }


        /// <summary>
        /// Async void, so errors are caught here and only written to the console. A null email
        /// throws at Trim, which leaves existingEmployeeEmail null and blocks saving.
        /// RaiseAllPropertiesChanged is needed because the profile is replaced directly, bypassing
        /// every setter.
        /// </summary>
        public async void LoadUserData()
        {
            try
            {
                userProfileData = await _userService.GetUserProfile();
                existingEmployeeEmail = userProfileData.Email.Trim();
                this.RaiseAllPropertiesChanged();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// The loaded data replaces the empty defaults only when the response carries a message;
        /// bindings are refreshed either way.
        /// </summary>
        public async void LoadProData()
        {
            try
            {
                DefaultResponseData<GetProfessionalResponseData> proResponse = await _proService.GetProfessional(_proId);
                if (proResponse.Message != null)
                {
                    proData = proResponse.Message.Pro;
                    proCats = proResponse.Message.Categories;
                    proMedia = proResponse.Message.Media;
                }

                this.RaiseAllPropertiesChanged();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void EnableSave()
        {
            SaveButton = true;
            SaveButtonColor = ViewConstants.ColorCarnation;
        }

        private void DisableSave()
        {
            SaveButton = false;
            SaveButtonColor = ViewConstants.ColorCarnationDisabled;
        }

        public async Task ConfirmSaveData()
        {
            if (existingEmployeeEmail == null)
            {
                return;
            }

            if (existingEmployeeEmail.Equals(userProfileData.Email.Trim()))
            {
                await SaveData(false);
            }
            else
            {
                // ContinueSaveData is passed as the dialog callback, so nothing is saved until the
                // dialog invokes it.
                _dialogService.AlertWithCallBackAndTwoButtons("Change Email Address",
                    "Changing your email address will log you out. Please follow the instructions in the activation email we will send you.  Once confirmed you will be able to log in with your new email address.",
                    "Cancel", "Go Ahead", null, ContinueSaveData);
            }
        }

        private void ContinueSaveData()
        {
            // The returned task is not awaited; SaveData catches its own request errors and shows
            // the alerts itself.
            SaveData(true);
        }

        /// <summary>
        /// Save changes to user and professional data
        /// </summary>
        private async Task SaveData(bool logoutAfterSave)
        {
            // Save is disabled and busy is set before the first await, so the button shows
            // disabled and back is ignored while the requests run.
            DisableSave();
            IsBusy = true;

            try
            {
                // Geocoding runs first so that the refreshed Coordinates go out with the
                // professional record; a geocoding failure is swallowed and the earlier
                // coordinates are kept.
                await InitLatitudeAndLongitude();

                GetProfessionalResponseData data = new GetProfessionalResponseData();

                data.Pro = proData;
                data.Categories = proCats;
                data.Media = proMedia;

                // The professional record is saved before the employee. If this call throws, the
                // employee is not updated; if the employee update throws afterwards, the
                // professional changes stay saved and the error alert is still shown.
                DefaultResponseData<GetProfessionalResponseData> result =
                    await _proService.SaveProfessional(data);

                EmployeeUpdateRequestData employeeData =
                    new EmployeeUpdateRequestData(new EmployeeDetailRequestData());
                // These values come from userProfileData through the bound properties, so they
                // reflect whatever the user edited.
                employeeData.Employee.FirstName = EmployeeFirstName;
                employeeData.Employee.LastName = EmployeeLastName;
                employeeData.Employee.Email = EmployeeEmail;
                employeeData.Employee.UserId = userProfileData.UserId;

                var employeeResult = await _userService.UpdateEmployee(employeeData);

                // Published only after both requests have succeeded.
                _messenger.Publish(new UpdateProfileMessage(this));

                IsBusy = false;
                EnableSave();

                // Sign-out happens only after a successful save; the error path below never logs
                // the user out.
                if (logoutAfterSave == true)
                {
                    SignOutCommand.Execute();
                }
            }
            catch (System.Exception exception)
            {
                // HandleApiException turns the exception into an ErrorResponse whose message code
                // picks the alert.
                ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(exception);
                var error = errorResponse.GetErrorMessage();
                // Only an invalid phone number gets its own message. Any other API error gets a
                // general alert.
                if (errorResponse.GetErrorMessage() == "com.elsaria.phone.invalid")
                {
                    _dialogService.Alert("Please enter a valid phone number", string.Empty, "Ok");
                }
                else
                {
                    _dialogService.Alert("Your changes could not be saved. Please try again.", string.Empty, "Ok");
                }

                // Both paths clear busy and force Save back on without re-running validation.
                IsBusy = false;
                EnableSave();
            }
        }

        /// <summary>
        /// Joins the address parts with ", ", for example "1 Main St, Northside, Springfield, CA,
        /// 12345"; null parts concatenate as empty text. Only the first geocoding match is used,
        /// its double coordinates are cast to decimal, and no match leaves Coordinates unchanged.
        /// </summary>
        private async Task InitLatitudeAndLongitude()
        {
            try
            {
                string address = proData.address.Street + ", " + proData.address.Suburb + ", " + proData.address.City +
                                ", " + proData.address.State + ", " + proData.address.Zip;
                IEnumerable<Location> locations = await Geocoding.GetLocationsAsync(address);
                Location location = locations?.FirstOrDefault();
                if (location != null)
                {
                    proData.Coordinates = new LocationData()
                    {
                        Latitude = (decimal) location.Latitude,
                        Longitude = (decimal) location.Longitude
                    };
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        #region GETTER SETTER

        /// <summary>
        /// Same pattern for each validated field: write to the model, validate just this property,
        /// store its result in Helper.Errors under the property name, then recompute Save.
        /// </summary>
        public string EmployeeFirstName
        {
            get => userProfileData.FirstName;
            set
            {
                userProfileData.FirstName = value;
                ValidationResult result = Helper.Validator.Validate(() => EmployeeFirstName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(EmployeeFirstName));
                EnableSaveButton();
            }
        }

        public string EmployeeLastName
        {
            get => userProfileData.LastName;
            set
            {
                userProfileData.LastName = value;
                ValidationResult result = Helper.Validator.Validate(() => EmployeeLastName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(EmployeeLastName));
                EnableSaveButton();
            }
        }

        public string EmployeeEmail
        {
            get => userProfileData.Email;
            set
            {
                userProfileData.Email = value;
                ValidationResult result = Helper.Validator.Validate(() => EmployeeEmail);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(EmployeeEmail));
                EnableSaveButton();
            }
        }

        public string BusinessName
        {
            get => proData.BusinessName;
            set
            {
                proData.BusinessName = value;
                ValidationResult result = Helper.Validator.Validate(() => BusinessName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(BusinessName));
                EnableSaveButton();
            }
        }

        public string AddressStreet
        {
            get => proData.address.Street;
            set
            {
                proData.address.Street = value;
                ValidationResult result = Helper.Validator.Validate(() => AddressStreet);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(AddressStreet));
                EnableSaveButton();
            }
        }

        public string PrimaryPhone
        {
            get => proData.ContactInfo.PhonePrimary;
            set
            {
                proData.ContactInfo.PhonePrimary = value;
                ValidationResult result = Helper.Validator.Validate(() => PrimaryPhone);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(PrimaryPhone));
                EnableSaveButton();
            }
        }

        /// <summary>
        /// Suburb has no rule, so its setter only recomputes Save.
        /// </summary>
        public string AddressSuburb
        {
            get => proData.address.Suburb;
            set
            {
                proData.address.Suburb = value;
                EnableSaveButton();
            }
        }

        public string AddressCity
        {
            get => proData.address.City;
            set
            {
                proData.address.City = value;
                ValidationResult result = Helper.Validator.Validate(() => AddressCity);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(AddressCity));
                EnableSaveButton();
            }
        }

        public string AddressZip
        {
            get => proData.address.Zip;
            set
            {
                proData.address.Zip = value;
                ValidationResult result = Helper.Validator.Validate(() => AddressZip);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(AddressZip));
                EnableSaveButton();
            }
        }

        public List<ElsariaTuple<string, string>> AllStates
        {
            get => _allStates;
            set
            {
                SetProperty(ref _allStates, value);
                RaisePropertyChanged(() => AllStates);
                // Recomputing here runs ValidateAll again now that the state list exists.
                EnableSaveButton();
            }
        }

        /// <summary>
        /// The getter builds a new tuple on each read from the stored state code and looks up the
        /// display name in AllStates. For example, code "CA" with ("CA","California") in the list
        /// yields ("CA","California"); a code not in the list gives a null name.
        /// </summary>
        public ElsariaTuple<string, string> AddressStateSelected
        {
            get
            {
                if (proData != null)
                {
                    var name = AllStates?.Find(s => s.Item1 == proData.address.State)?.Item2;
                    return new ElsariaTuple<string, string>(proData.address.State, name);
                }

                return AllStates == null ? new ElsariaTuple<string, string>("", "") : AllStates[0];
            }
            set
            {
                // Only the code is stored in proData; the display name is always looked up again
                // by the getter.
                proData.address.State = value.Item1;
                ValidationResult stateResult = Helper.Validator.Validate(() => AddressStateSelected);
                Helper.Errors =
                    stateResult.AddToObservableDictionary(Helper.Errors, nameof(AddressStateSelected));
                RaisePropertyChanged(() => AddressStateSelected);
                EnableSaveButton();
            }
        }


        public List<ProviderType> AllProviders
        {
            get => _allProviders;
            set
            {
                SetProperty(ref _allProviders, value);
                RaisePropertyChanged(() => AllProviders);
                EnableSaveButton();
            }
        }

        /// <summary>
        /// Only the first entry of ProviderTypeIds is read and written, so that list must hold at
        /// least one element. The getter returns null when no provider matches or AllProviders is
        /// not loaded yet.
        /// </summary>
        public ProviderType ProviderSelected
        {
            get
            {
                if (proData != null)
                {
                    var providerTypeSelected = AllProviders?.Find(s => s.ProviderTypeId == proData.ProviderTypeIds[0]);

                    return providerTypeSelected;
                }

                return AllProviders == null ? new ProviderType() : AllProviders[0];
            }
            set
            {
                proData.ProviderTypeIds[0] = value.ProviderTypeId;
                ValidationResult stateResult = Helper.Validator.Validate(() => ProviderSelected);
                Helper.Errors =
                    stateResult.AddToObservableDictionary(Helper.Errors, nameof(ProviderSelected));
                RaisePropertyChanged(() => ProviderSelected);
                EnableSaveButton();
            }
        }
        
        /// <summary>
        /// Both lists are sorted by display text, and a hint entry with an empty id is placed first
        /// unless the first entry already shows the hint text. Selecting the hint fails validation,
        /// because the state and provider rules reject an empty id.
        /// </summary>
        private async void LoadDropdownsAsync()
        {
            List<ElsariaTuple<string, string>> states = _staticService.GetAllUsStates()
                .OrderBy(x => x.Item2).ToList();

            var stateHint = new ElsariaTuple<string, string>(string.Empty, UiStrings.choose_a_state);
            if (states[0].Item2 != UiStrings.choose_a_state)
            {
                states.Insert(0, stateHint);
            }

            AllStates = states;
            RaisePropertyChanged(() => AllStates);
            // Raised again so that the selected state picks up its display name now that the list
            // exists.
            RaisePropertyChanged(() => AddressStateSelected);

            try
            {
                List<ProviderType> providerTypes = await _staticService.GetAllProviderTypes();
                ProviderType providerHint = new ProviderType
                    {ProviderTypeId = string.Empty, Code = string.Empty, Description = UiStrings.choose_a_provider};

                List<ProviderType> providerList = providerTypes.OrderBy(x => x.Description).ToList();

                // Same rule as for states: the provider hint goes first, at most once. An empty
                // list throws into the catch below, like a failed load.
                if (providerList[0].Description != UiStrings.choose_a_provider)
                {
                    providerList.Insert(0, providerHint);
                }

                AllProviders = providerList;
                RaisePropertyChanged(() => AllProviders);
                // The selected provider can only resolve once AllProviders is set, so its binding
                // is refreshed here.
                RaisePropertyChanged(() => ProviderSelected);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }


        #endregion
        
        private void AddValidationRules()
        {

            // Each required rule fails on empty input and shows its UiStrings message under that
            // property.
            Helper.Validator.AddRequiredRule(() => EmployeeFirstName, UiStrings.first_name_empty);

            Helper.Validator.AddRequiredRule(() => EmployeeLastName, UiStrings.last_name_empty);

            Helper.Validator.AddRequiredRule(() => EmployeeEmail, UiStrings.what_is_your_email);

            Helper.Validator.AddRule(nameof(EmployeeEmail),
                () => RuleResult.Assert(
                    Regex.Matches(EmployeeEmail,
                            @"^(([^<>()[\]\.,;:\s@\""]+(\.[^<>()[\]\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$")
                        .Count != 0, CyveVia.Core.Resources.UiStrings.enter_valid_email));
            
            Helper.Validator.AddRequiredRule(() => BusinessName, UiStrings.business_name_empty);

            Helper.Validator.AddRequiredRule(() => AddressStreet, UiStrings.business_street_address_empty);

            Helper.Validator.AddRequiredRule(() => AddressCity, UiStrings.business_city_empty);

            Helper.Validator.AddRequiredRule(() => AddressZip, UiStrings.business_zip_empty);

            Helper.Validator.AddRequiredRule(() => PrimaryPhone, UiStrings.mobile_number_empty);

            // The hint tuple has an empty code, so leaving the picker on the hint keeps this rule
            // failing.
            Helper.Validator.AddRule(nameof(AddressStateSelected),
                () => RuleResult.Assert(AddressStateSelected != null && AddressStateSelected.Item1 != string.Empty,
                    UiStrings.business_state_empty));

            // Same check for the provider picker: a null selection or the empty-id hint both fail.
            Helper.Validator.AddRule(nameof(ProviderSelected),
                () => RuleResult.Assert(ProviderSelected != null && ProviderSelected.ProviderTypeId != string.Empty,
                    UiStrings.business_providertype_empty));
        }
    }
}
