/*
 * Drives the professional-info step of sign-up. It collects a business name, mobile number,
 * provider type, categories and an address, then submits them as one sign-up request through the
 * user service. The request object arrives through Prepare or InitFromBundle and backs the name,
 * phone and provider properties. The constructor starts a load of categories and provider types
 * without awaiting it, so that load can finish before or after Prepare, and both places restore a
 * saved provider. Each edit to a validated field reruns validation and EnableButton. A successful
 * submit caches profile values and moves on to plan selection; closing hands the request back with
 * its address fields updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Base.Shared;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;
using Newtonsoft.Json;
using Category = LanlaRia.Core.Models.Category;
using ApiViewConstants = LanlaRia.Core.Constants.ViewConstants;
using ViewConstants = CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels.SignUp
{
    /// <summary>
    /// The navigation parameter and the close result are both AddressData. The sign-up request is
    /// passed in as that type and handed back as that type on close.
    /// </summary>
    public class SignUpProInfoViewModel : BaseMapViewModel<AddressData, AddressData>
    {
        private readonly IUserService _userService;
        public readonly IDialogService _dialogService;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Resolved from the IoC container in the constructor rather than injected, and used only
        /// by LoadDropdownsAsync.
        /// </summary>
        private IStaticDataService _staticService;
        private static readonly IStaticDataService _staticDataService;
        private readonly IMemoryCacheService _cacheService;
        public string StringNext => UiStrings.next;
        /// <summary>
        /// The request being built across the sign-up screens. The CompanyName, MobileNumber and
        /// ProviderSelected accessors read or write it directly, so it must be set by Prepare or
        /// InitFromBundle before those properties are used.
        /// </summary>
        private SignUpRequestData _signUpRequestData;
        private IMvxCommand _submitButtonCommand;
        private CategoryListModel categoryList;

        /// <summary>
        /// Compares against the placeholder text only, so any other value, including null, counts
        /// as an address that has been set.
        /// </summary>
        public bool IsAddressSet =>
            StreetAddress != UiStrings.add_address;

        public IMvxAsyncCommand SelectCategoriesCommand { get; set; }


        public IMvxCommand CloseCommand { get; private set; }


        public SignUpRequestData SignUpRequestData
        {
            get
            {
                return _signUpRequestData;
            }
            set
            {
                _signUpRequestData = value;
                RaisePropertyChanged(() => SignUpRequestData);
            }
        }

        public readonly string StringBusinessName = UiStrings.business_name;
        public readonly string StringChooseProviderType = UiStrings.choose_provider_type;
        public readonly string StringSelectCategories = UiStrings.select_categories;
        public readonly string StringCity = UiStrings.city;
        public readonly string StringState = UiStrings.state;
        public readonly string StringZipCode = UiStrings.zip_code;
        public readonly string StringMobileNumber = UiStrings.mobile_number;
        public readonly string StringTitle = UiStrings.professional_info;
        public readonly string StringAddAddress = UiStrings.add_address;

        /// <summary>
        /// Categories the user has picked. An empty list makes submit show the category error
        /// instead of sending.
        /// </summary>
        private List<CategoryData> proCats = new List<CategoryData>();
        /// <summary>
        /// Holds the field initializer's empty list until the load succeeds, when it is replaced by
        /// the categories sorted by name. It is passed to the category picker as the full choice
        /// set.
        /// </summary>
        private List<Category> AllCategories = new List<Category>();
        private string _chooseCategoryError = string.Empty;
        private string _providerSelectedError = string.Empty;
        private List<ProviderType> _provider;
        private ProviderType _providerSelected;

        /// <summary>
        /// The button starts disabled in both state and colour, and EnableButton keeps the two in
        /// step.
        /// </summary>
        private MvxColor _submitSignupButtonColor = ViewConstants.ColorCarnationDisabled;
        private bool _submitSignupButton;

        /// <summary>
        /// Validation rules are registered before anything can set a validated property.
        /// LoadDropdownsAsync is async void, so the constructor returns before the lists arrive,
        /// and the loader catches its own failures.
        /// </summary>
        public SignUpProInfoViewModel(IMvxNavigationService navigationService, IDialogService dialogService, IUserService userService, IMemoryCacheService cacheService)
        {
            SubmitSignupButton = false;
            AddValidationRules();
            _navigationService = navigationService;
            _dialogService = dialogService;
            _userService = userService;
            _staticService = Mvx.IoCProvider.Resolve<IStaticDataService>();
            _cacheService = cacheService;
            CloseCommand = new MvxCommand(DoCloseCommand);
            SelectCategoriesCommand = new MvxAsyncCommand(DoSelectCategories);
            LoadDropdownsAsync();
        }

        /// <summary>
        /// Copies the current address values back into the request only when they are non-null, so
        /// values restored in Prepare are not overwritten with null. The request is then returned
        /// as the close result.
        /// </summary>
        void DoCloseCommand()
        {
            if (StreetAddress != null)
            {
                _signUpRequestData.StreetAddress = StreetAddress;
            }

            if (ChosenCoordinates != null)
            {
                _signUpRequestData.ChosenCoordinates = ChosenCoordinates;
            }

            if (UpdateAddress != null)
            {
                _signUpRequestData.UpdateAddress = UpdateAddress;
            }

            _navigationService.Close(this, (AddressData)_signUpRequestData);
        }

        /// <summary>
        /// Creates the command on first access and returns that same instance after that.
        /// </summary>
        public virtual IMvxCommand SubmitButtonCommand
        {
            get
            {
                _submitButtonCommand = _submitButtonCommand ?? new MvxCommand(SubmitSignUpRequest);
                return _submitButtonCommand;
            }
        }

        /// <summary>
        /// Category and provider checks come first, and both errors can be shown at once. The
        /// address is checked only after they pass, and the request is sent only when all three
        /// hold.
        /// </summary>
        async void SubmitSignUpRequest()
        {
            // The hint entry added by LoadDropdownsAsync uses UiStrings.Zero as its id, so leaving
            // the hint selected counts as no provider chosen.
            if (proCats is null || proCats.Count == 0 || ProviderSelected.ProviderTypeId == UiStrings.Zero)
            {
                if (proCats is null || proCats.Count == 0)
                {
                    ChooseCategoryError = UiStrings.choose_a_category;
                }

                if (ProviderSelected.ProviderTypeId == UiStrings.Zero)
                {
                    ProviderSelectedError = UiStrings.choose_a_provider;
                }
            }
            else
            {
                if (IsAddressSet)
                {
                    IsBusy = true;

                    SignUpResponseData successResponse = null;

                    try
                    {
                        // Starts from the state on the address and replaces it with the first item
                        // of the first UsStates tuple whose second item matches. For example, a
                        // tuple (A, B) with address state B sends A. With no match, the address
                        // value is sent unchanged.
                        _signUpRequestData.State = UpdateAddress.State;
                        foreach (ElsariaTuple<string, string> statesTuple in ApiViewConstants.UsStates)
                        {
                            if (statesTuple.Item2 == UpdateAddress.State)
                            {
                                _signUpRequestData.State = statesTuple.Item1;
                                break;
                            }
                        }

                        // Disables the button before the await so a second tap cannot submit
                        // twice. It is re-enabled in the catch block and after a non-OK status.
                        SubmitSignupButton = false;
                        SubmitSignupButtonColor = ViewConstants.ColorCarnationDisabled;

                        // Only the category ids are sent, in the order the picker returned them.
                        _signUpRequestData.CategoryId = proCats.Select(proCat => proCat.CategoryId).ToList();
                        _signUpRequestData.ProviderTypeId = ProviderSelected.ProviderTypeId;

                        // The country and phone type are fixed for every request from this screen.
                        _signUpRequestData.CountryCode = "US";
                        _signUpRequestData.PrimaryPhoneType = "Mobile";


                        // Location and address parts come from the map base class's UpdateAddress
                        // and ChosenCoordinates, which Prepare restores or the address flow sets.
                        _signUpRequestData.LocationData = ChosenCoordinates;
                        _signUpRequestData.City = UpdateAddress.City;
                        _signUpRequestData.Street = UpdateAddress.Street;
                        _signUpRequestData.Zip = UpdateAddress.Zip;

                        successResponse = await _userService.SignUp(_signUpRequestData);
                        Console.WriteLine(_signUpRequestData.LocationData.Latitude + _signUpRequestData.LocationData.Longitude);

                        // A non-OK status neither navigates nor shows a message. It re-enables
                        // the button and clears IsBusy below.
                        if (successResponse.Status == ResponseStatus.STATUS_OK)
                        {
                            //Store acquired firstname and avatarurl to cache.
                            string firstName = successResponse.Message.UserProfile.FirstName;
                            // The names from the response feed both the cached display name and
                            // the avatar initials.
                            string surname = successResponse.Message.UserProfile.LastName;
                            // Takes the first letter of each name, e.g. "Ann" and "Lee" give the
                            // suffix "AL". An empty first or last name adds no letter.
                            string avatarURL = ApiViewConstants.GeneratedAvatar_NavDrawer + (string.IsNullOrEmpty(firstName) ? string.Empty : firstName.Substring(0, 1)) + (string.IsNullOrEmpty(surname) ? string.Empty : surname.Substring(0, 1));
                            // Cache entries that store the professional's profile id, display
                            // name, business name, user id and avatar URL. The business name comes
                            // from CompanyName, which reads the request rather than the response.
                            _cacheService.Set(Keys.ProId, successResponse.Message.UserProfile.ProId);
                            _cacheService.Set(Keys.ProDisplayName, firstName);
                            _cacheService.Set(Keys.ProBusinessName, CompanyName);
                            _cacheService.Set(Keys.UserId, successResponse.Message.UserProfile.UserId);
                            _cacheService.Set(Keys.ProAvatarUrl, new SignedCookieUrl { Url = avatarURL });

                            // The new professional's id is the only data passed to the plan
                            // screen. IsBusy is cleared only after this navigation call returns.
                            await _navigationService.Navigate<ChoosePlanViewModel, string>(successResponse.Message.UserProfile.ProId);
                        }
                        else
                        {
                            SubmitSignupButton = true;
                            SubmitSignupButtonColor = ViewConstants.ColorCarnation;
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        SubmitSignupButton = true;
                        SubmitSignupButtonColor = ViewConstants.ColorCarnation;
                        // Known error codes get specific alerts, and any other error shows the
                        // formatted API error on the main thread.
                        ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);

                        IsBusy = false;

                        if (errorResponse.GetErrorMessage() == "com.elsaria.phone.invalid")
                        {
                            _dialogService.Alert("Please enter a valid phone number", "", "Ok");
                        }
                        else if (errorResponse.GetErrorMessage() == "com.elsaria.user.already.exists" ||
                            errorResponse.GetErrorMessage() == "com.elsaria.pro.already.exist")
                        {
                            _dialogService.Alert("A user with these credentials already exist. Please try a different email address or phone number.", "", "Ok");
                        }
                        else
                        {
                            InvokeOnMainThread(() => _dialogService.Alert(UiStrings.SignUp_failed, errorResponse.GetFormattedString(), UiStrings.Ok));
                        }
                    }
                }
                else
                {
                    StreetAddressError = UiStrings.please_add_valid_address;
                }
            }
        }

        /// <summary>
        /// Fills the request from the JSON string stored under "data". When the key is absent,
        /// TryGetValue sets the string to null, and a null or empty value leaves the request as it
        /// was.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            var dataString = "";
            parameters.Data.TryGetValue("data", out dataString);

            if (!string.IsNullOrEmpty(dataString))
            {
                _signUpRequestData = JsonConvert.DeserializeObject<SignUpRequestData>(dataString);
            }
        }

        /// <summary>
        /// The setter writes into the request, validates this property alone, stores its errors
        /// under the property name, and then recomputes the button state.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return _signUpRequestData.BusinessName;
            }
            set
            {
                _signUpRequestData.BusinessName = value;
                var validationResult = Helper.Validator.Validate(() => CompanyName);
                Helper.Errors = validationResult.AddToObservableDictionary(Helper.Errors, nameof(CompanyName));
                EnableButton();
            }
        }

        /// <summary>
        /// Loads categories and then provider types in sequence. If either call fails, the lists
        /// loaded so far stay as they are and an alert is shown. When the first call fails,
        /// Provider stays null.
        /// </summary>
        async void LoadDropdownsAsync()
        {
            try
            {
                var categories = await _staticService.GetAllCategories();

                List<Category> categoryList = categories.OrderBy(x => x.Name).ToList();
                AllCategories = categoryList;

                var providerTypes = await _staticService.GetAllProviderTypes();

                var providerHint = new ProviderType
                {
                    ProviderTypeId = UiStrings.Zero,
                    Code = UiStrings.Zero,
                    Description = UiStrings.choose_a_provider
                };

                // Sorts provider types by description before the hint is placed first.
                var providerList = providerTypes.OrderBy(x => x.Description).ToList();
                // Inserts the hint entry only once, so a list that already starts with it gets no
                // second copy. An empty provider list would make the index throw, which the catch
                // below handles.
                if (providerList[0].Description != UiStrings.choose_a_provider)
                {
                    providerList.Insert(0, providerHint);
                }
                // Publishes the list through the Provider property so bound pickers refresh.
                Provider = providerList;

                // Restores a saved provider when Prepare ran before the list was loaded.
                if (_signUpRequestData?.ProviderTypeId != null)
                {
                    var savedProvider = providerList.Find(
                    s => s.ProviderTypeId == _signUpRequestData.ProviderTypeId);
                    if (savedProvider != null)
                    {
                        ProviderSelected = savedProvider;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);
                InvokeOnMainThread(() => _dialogService.Alert(UiStrings.SignUp_failed, errorResponse.GetFormattedString(), UiStrings.Ok));
            }
        }

        /// <summary>
        /// Set by SubmitSignUpRequest when no category has been chosen.
        /// </summary>
        public string ChooseCategoryError
        {
            get => _chooseCategoryError;
            set
            {
                SetProperty(ref _chooseCategoryError, value);
                RaisePropertyChanged(() => ChooseCategoryError);
            }
        }

        /// <summary>
        /// Passes the current selection and the full list to the picker. A null result keeps the
        /// previous selection. Otherwise proCats and the request's ProCategories receive the same
        /// returned list.
        /// </summary>
        async Task DoSelectCategories()
        {
            categoryList = new CategoryListModel
            {
                SelectedCategories = proCats,
                AllCategories = AllCategories
            };

            CategoryListModel result = await _navigationService.Navigate<CategoryListViewModel, CategoryListModel, CategoryListModel>(categoryList);
            if (result != null)
            {
                proCats = result.SelectedCategories;
                _signUpRequestData.ProCategories = result.SelectedCategories;
            }
        }

        /// <summary>
        /// The choices shown in the provider picker, with the hint entry at index 0 once loading
        /// succeeds.
        /// </summary>
        public List<ProviderType> Provider
        {
            get => _provider;
            set
            {
                SetProperty(ref _provider, value);
                RaisePropertyChanged(() => Provider);
            }
        }

        /// <summary>
        /// The setter copies the id into the request, clears the provider error, revalidates and
        /// recomputes the button. Choosing the hint also clears the error, and submit sets it
        /// again.
        /// </summary>
        public ProviderType ProviderSelected
        {
            get => _providerSelected;
            set
            {
                SetProperty(ref _providerSelected, value);
                _signUpRequestData.ProviderTypeId = ProviderSelected.ProviderTypeId;
                ProviderSelectedError = "";
                var validationResult = Helper.Validator.Validate(() => ProviderSelected);
                Helper.Errors = validationResult.AddToObservableDictionary(Helper.Errors, nameof(ProviderSelected));
                EnableButton();
            }
        }

        public string ProviderSelectedError
        {
            get => _providerSelectedError;
            set
            {
                SetProperty(ref _providerSelectedError, value);
                RaisePropertyChanged(() => ProviderSelectedError);
            }
        }

        /// <summary>
        /// Reads and writes the request's primary phone, and follows the same
        /// validate-then-EnableButton pattern as CompanyName.
        /// </summary>
        public string MobileNumber
        {
            get => _signUpRequestData.PrimaryPhone;
            set
            {
                _signUpRequestData.PrimaryPhone = value;
                var validationResult = Helper.Validator.Validate(() => MobileNumber);
                Helper.Errors = validationResult.AddToObservableDictionary(Helper.Errors, nameof(MobileNumber));
                EnableButton();
            }
        }

        /// <summary>
        /// Only the business name and mobile number have rules here. Provider and category choices
        /// are checked in SubmitSignUpRequest instead.
        /// </summary>
        void AddValidationRules()
        {
            Helper.Validator.AddRequiredRule(() => CompanyName, UiStrings.business_name_empty);
            Helper.Validator.AddRequiredRule(() => MobileNumber, UiStrings.mobile_number_empty);
        }

        /// <summary>
        /// Both stored per-property errors and a fresh full validation must be empty. For example,
        /// a filled name with an empty phone fails the required rule, so the button stays disabled
        /// with the disabled colour.
        /// </summary>
        public void EnableButton()
        {
            SubmitSignupButton = Helper.Errors.Count == 0 &&
                                 Helper.Validator.ValidateAll().ErrorList.Count == 0;
            SubmitSignupButtonColor = SubmitSignupButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
        }

        /// <summary>
        /// Acts only when the runtime type is exactly SignUpRequestData. Any other AddressData,
        /// including a subclass, is ignored, and the request keeps whatever InitFromBundle set.
        /// Saved categories and address values are copied into view state, and null fields are
        /// skipped.
        /// </summary>
        public override void Prepare(AddressData parameter)
        {
            if (parameter.GetType() == typeof(SignUpRequestData))
            {
                _signUpRequestData = (SignUpRequestData)parameter;

                if (_signUpRequestData.ProviderTypeId != null)
                {
                    // Provider is filled by LoadDropdownsAsync, which is started in the
                    // constructor and not awaited. If the list is still null here, the loader
                    // restores the selection once it finishes. No match leaves the selection as is.
                    var savedProvider = Provider?.Find(
                    s => s.ProviderTypeId == _signUpRequestData.ProviderTypeId);
                    if (savedProvider != null)
                    {
                        ProviderSelected = savedProvider;
                    }
                }

                if (_signUpRequestData.ProCategories != null)
                {
                    proCats = _signUpRequestData.ProCategories;
                }

                if (_signUpRequestData.StreetAddress != null)
                {
                    StreetAddress = _signUpRequestData.StreetAddress;
                }

                if (_signUpRequestData.ChosenCoordinates != null)
                {
                    ChosenCoordinates = _signUpRequestData.ChosenCoordinates;
                }

                if (_signUpRequestData.UpdateAddress != null)
                {
                    UpdateAddress = _signUpRequestData.UpdateAddress;
                }

            }
        }

        /// <summary>
        /// Kept consistent with SubmitSignupButton by EnableButton and by the submit paths.
        /// </summary>
        public MvxColor SubmitSignupButtonColor
        {
            get => _submitSignupButtonColor;
            set
            {
                SetProperty(ref _submitSignupButtonColor, value);
                RaisePropertyChanged(() => SubmitSignupButtonColor);
            }
        }

        /// <summary>
        /// Submit sets this to false before sending the request and back to true after a failure or
        /// a non-OK status.
        /// </summary>
        public bool SubmitSignupButton
        {
            get => _submitSignupButton;
            set
            {
                SetProperty(ref _submitSignupButton, value);
                RaisePropertyChanged(() => SubmitSignupButton);
            }
        }
    }
}
