/*
 * Drives the login screen. It validates email and password as they are typed, and the sign-in
 * button becomes enabled only when both pass. Start attempts an automatic login when stored auth
 * details exist. Password login and token login both end in AuthenticationSuccess. That method
 * requires a ProId, fetches the professional record, caches profile values, starts customer
 * loading and push registration, and then routes to plan selection or the landing screen. The
 * Facebook path takes its token and expiry from the socialAuth properties and persists the
 * returned auth token. API errors are turned into alerts through ApiClient.HandleApiException.
 */
using System;
using TalbeTo.Core.Services.Interfaces;
using LanlaRia.Core.Services;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using TalbeTo.Core.Utils;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross;
using MvvmCross.UI;
using Newtonsoft.Json;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.Constants;
using CyveVia.Core.Resources;

namespace TalbeTo.Core.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        #region Properties

        private readonly IAuthenticationService _authService;
        private readonly IProfessionalService _proService;
        private readonly IValidationService _validationService;
        private readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        private readonly ICustomerEventHandlerService _customerEventsService;
        private readonly IGlobalService _globalService;
        private readonly IUserService _userService;
        
        public static readonly string StringEmailAddress = UiStrings.EmailAddress;
        public static readonly string StringPassword = UiStrings.Password;
        /// <summary>
        /// Static, so one instance is shared by every LoginViewModel.
        /// </summary>
        public static DeepLink DeepLinkInfo = new DeepLink("login");
        public IMvxAsyncCommand ShowForgotPasswordViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowSignupViewModelCommand { get; private set; }

        /// <summary>
        /// The fields start empty. The setters map the EmailEmpty and PasswordEmpty codes to their
        /// own messages, so validation reports empty input as an error.
        /// </summary>
        private string _username = string.Empty;
        private string  _usernameError = string.Empty;
        private string _passwordError = string.Empty;
        private string _password = string.Empty;

        /// <summary>
        /// Written through socialAuthToken and socialAuthTokenExpiry. Read by
        /// AuthenticateFacebookWithApi when CompleteFacebookAuthCommand runs.
        /// </summary>
        SocialAuthInfo IncomingSocialAuthInfo = new SocialAuthInfo();

        #endregion

        #region Constructor

        /// <summary>
        /// Only navigationService is null-checked. The other services are stored as given, and
        /// _cacheService is assigned to a member not declared in this class.
        /// </summary>
        public LoginViewModel(
            IAuthenticationService authService, IDialogService dialogService, IMvxNavigationService navigationService,
            IValidationService validationService, IProfessionalService proService, IMemoryCacheService cacheService, 
            ICustomerEventHandlerService customerEventsService, IUserService userService, IGlobalService globalService)
        {
            _authService = authService;
            _proService = proService;
            _dialogService = dialogService;
            _validationService = validationService;
            _cacheService = cacheService;
            _customerEventsService = customerEventsService;
            _userService = userService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _globalService = globalService;

            // The busy text shown while IsBusy is true during login calls.
            IsBusyText = TalbeTo.Core.Resources.UiStrings.connecting_login;

            // IsNavigating is set before each navigation call so the flag is already raised when
            // the new screen opens.
            ShowForgotPasswordViewModelCommand = new MvxAsyncCommand(async () =>
            {
                    IsNavigating = true;
                    await _navigationService.Navigate<ForgotPasswordSendViewModel>();
            });

            ShowSignupViewModelCommand = new MvxAsyncCommand(async () =>
            {
                IsNavigating = true;
                await _navigationService.Navigate<TalbeTo.Core.ViewModels.SignUp.SignUpAccInfoViewModel>();
            });
            
        }

        public string Username
        {
            get => _username;
            set
            {
                // Stores the value first, then validates it. An EmailEmpty code yields the
                // empty-email message and any other failure yields the invalid-email message.
                // EnableButton and SignInButtonColor are then raised because both are computed
                // from the fields.
                SetProperty(ref _username, value);

                if (_validationService.IsValidUsername(value, out var errorCode))
                {
                    UsernameError = string.Empty;
                }
                else
                {
                    var errorMessage = UiStrings.SignIn_Email_Invalid;
                    if (errorCode == ValidationErrorEnum.EmailEmpty)
                    {
                        errorMessage = UiStrings.SignIn_Email_Empty;
                    }

                    UsernameError = errorMessage;
                }
                
                RaisePropertyChanged(() => EnableButton);
                RaisePropertyChanged(() => SignInButtonColor);
            }
        }

        public string UsernameError
        {
            get => _usernameError;
            set
            {
                SetProperty(ref _usernameError, value);
                RaisePropertyChanged(() => UsernameError);
            }
        }

        public string PasswordError
        {
            get => _passwordError;
            set
            {
                SetProperty(ref _passwordError, value);
                RaisePropertyChanged(() => PasswordError);
            }
        }
        public string Password
        {
            get => _password;
            set
            {
                // Same pattern as Username. A PasswordEmpty code gets its own message and any
                // other failure gets the invalid-password message.
                SetProperty(ref _password, value);

                if (_validationService.IsPasswordProvided(value, out var errorCode))
                {
                    PasswordError = string.Empty;
                }
                else
                {
                    var errorMessage = UiStrings.SignIn_Password_Invalid;
                    if (errorCode == ValidationErrorEnum.PasswordEmpty)
                    {
                        errorMessage = UiStrings.SignIn_Password_Empty;
                    }

                    PasswordError = errorMessage;
                }
                
                RaisePropertyChanged(() => EnableButton);
                RaisePropertyChanged(() => SignInButtonColor);
            }
        }

        /// <summary>
        /// True only when both validators accept. For example, a valid email with an empty password
        /// makes the second check fail, which yields false.
        /// </summary>
        public bool EnableButton =>
            // Condition 1: Valid username
            !_validationService.IsValidUsername(Username, out var usernameError)
            // Or condition 2: Valid password
            || !_validationService.IsPasswordProvided(Password, out var passwordError)
            // Everyfing is good --> Enable the button
            ? false
            : true;

        /// <summary>
        /// Computed on every read, which is why the Username and Password setters raise its change
        /// as well.
        /// </summary>
        public MvxColor SignInButtonColor => EnableButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;

        #endregion

        #region Lifecycle

        public override void Start()
        {
            base.Start();
            // Auto-login runs only when the auth service reports stored details. Otherwise the
            // user stays on the form.
            if (_authService.HasAuthDetails())
            {
                var _secureStorage = Mvx.IoCProvider.Resolve<ISecureStorageService>();
                
                AuthenticateWithToken();
            }
        }

        #endregion

        #region Commands

        private IMvxCommand _nextButtonCommand;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public virtual IMvxCommand NextButtonCommand =>
            _nextButtonCommand ?? (_nextButtonCommand = new MvxCommand(Authenticate));

        #endregion

        #region City login methods

        /// <summary>
        /// async void, so callers cannot await it. IsBusy is set before the input check, and every
        /// early exit clears it.
        /// </summary>
        private async void Authenticate()
        {
            IsBusy = true;
            HideKeyboard();

            if (!Helper.IsValidInput(_dialogService, UiStrings.Default_login_alert))
            {
                IsBusy = false;
                return;
            }

            LoginResponseData successResponse = null;
            try
            {
                Logs.Write("Authenticate start");
                successResponse = await _authService
                    .AuthenticateAsync(Username, Password);
            }
            catch (Exception ex)
            {
                // Any exception from the call is converted into a formatted message for the alert.
                // Busy is cleared before the alert is shown.
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
                ShowLoginFailedAlert(errorResponse.GetFormattedString());
                return;
            }

            // On success, IsBusy is left set. AuthenticationSuccess clears it on its failure paths
            // and before plan navigation.
            if (successResponse != null)
            {
                AuthenticationSuccess(successResponse.Message.UserProfile);
                Logs.Write("Authenticate end");
            }
            else
            {
                IsBusy = false;
                ShowLoginFailedAlert(UiStrings.Default_login_alert);
            }
            
        }
        
        
        
        /// <summary>
        /// Refreshes the device registration and then loads the profile. Any exception from either
        /// step clears busy and shows the formatted error.
        /// </summary>
        private async void AuthenticateWithToken()
        {
            Logs.Write("AuthenticateWithToken");
			IsBusy = true;
 			try
			{
				await _globalService.RefreshDeviceOnAutoLogin();
				var successResponse = await _userService.GetUserProfile(); 
				AuthenticationSuccess(successResponse);
			}
			catch(Exception ex)
			{
				var errorResponse = ApiClient.Instance.HandleApiException(ex);
				IsBusy = false;
				ShowLoginFailedAlert(errorResponse.GetFormattedString());
			}
        }
        
        /// <summary>
        /// Shared end point of password and token login. A missing ProId or a failed professional
        /// lookup clears busy, shows an alert and stops before anything is cached.
        /// </summary>
        private async void AuthenticationSuccess(UserProfileData userProfile)
        {
            string firstName = userProfile.FirstName;
            string surname = userProfile.LastName;
            string proId = userProfile.ProId;

            if (string.IsNullOrEmpty(proId))
            {
                ShowLoginFailedAlert("No ProId found on UserProfile");
                IsBusy = false;
                return;
            }

            DefaultResponseData<GetProfessionalResponseData> proInfo;
            try
            {
                proInfo = await _proService.GetProfessional(proId);
            }
            catch (Exception ex)
            {
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
                ShowLoginFailedAlert(errorResponse.GetFormattedString());
                return;
            }
            
            SignedCookieUrl avatarURL;
            // Falls back to the GeneratedAvatar_NavDrawer prefix followed by initials. For
            // example, FirstName "Ann" and LastName "Lee" produce the prefix followed by "AL", and
            // a missing surname produces just "A".
            if(proInfo.Message.Pro.AvatarMedia != null && !string.IsNullOrEmpty(proInfo.Message.Pro.AvatarMedia.Url))
                avatarURL = proInfo.Message.Pro.AvatarMedia;
            else
                avatarURL = new
                    SignedCookieUrl {Url = LanlaRia.Core.Constants.ViewConstants.GeneratedAvatar_NavDrawer + (string.IsNullOrEmpty(firstName) ? string.Empty : firstName.Substring(0, 1)) + (string.IsNullOrEmpty(surname) ? string.Empty : surname.Substring(0, 1))};

            // Keys.ProId holds the ProId. InvoicesViewModel reads it for its totals and invoice
            // queries.
            _cacheService.Set(Keys.ProId, proId);
            // These values are cached only after the professional lookup succeeds, so readers
            // never see a half-finished login.
            _cacheService.Set(Keys.ProDisplayName, firstName);
            _cacheService.Set(Keys.ProAvatarUrl, avatarURL);
            _cacheService.Set(Keys.ProBusinessName, proInfo.Message.Pro.BusinessName);
            _cacheService.Set(Keys.UserId, userProfile.UserId);
            _cacheService.Set(Keys.ProfileType, proInfo.Message.Pro.ProfileType);



            // Neither call is awaited, so customer loading and push registration run while
            // navigation continues. Push registration's task is explicitly discarded.
            _customerEventsService.LoadCustomersAsync();
            
            // register for notifications
            _ = _globalService.RegisterForPushNotificationsAsync();

            // An empty or "NOT_SELECTED" profile type sends the user to plan selection with the
            // ProId; any other type goes to the landing screen.
            if (string.IsNullOrEmpty(proInfo.Message.Pro.ProfileType) || proInfo.Message.Pro.ProfileType == "NOT_SELECTED")
            {
                IsBusy = false;
                await _navigationService.Navigate<SignUp.ChoosePlanViewModel, string>(proId);
            }
            else
            {
                ShowLanding();
            }

         }

        #endregion

        #region Facebook login methods
        /// <summary>
        /// Does not go through AuthenticationSuccess, so none of the profile keys are cached on
        /// this path.
        /// </summary>
        private async void AuthenticateFacebookWithApi()
        {
            SocialAuthResponseData successResponse = null;
            try
            {
                successResponse = await _authService
                   .AuthenticateSocialAsync("facebook", IncomingSocialAuthInfo.token, IncomingSocialAuthInfo.expiresOn, "");
            }
            catch (Exception ex)
            {
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                ShowLoginFailedAlert(errorResponse.GetFormattedString());
            }

            // Cleared whether or not the call threw. After an exception, successResponse is still
            // null, so the default alert is shown after the formatted one.
            IsBusy = false;

            if (successResponse != null)
            {
                // The token and its expiry, converted to a string, are persisted before the
                // landing screen opens.
                _authService.PersistAuthDetails(successResponse.Message.AuthInfo.AuthToken,
                    successResponse.Message.AuthInfo.ExpiresOn.ToString());
                ShowLanding();
            }
            else
            {
                ShowLoginFailedAlert(UiStrings.Default_login_alert);
            }
        }
        #endregion

        #region Account login methods
        /// <summary>
        /// These properties are the only writers of IncomingSocialAuthInfo in this class.
        /// </summary>
        public string socialAuthToken { get => IncomingSocialAuthInfo.token; set => IncomingSocialAuthInfo.token = value; }
        public string socialAuthTokenExpiry { get => IncomingSocialAuthInfo.expiresOn; set => IncomingSocialAuthInfo.expiresOn = value; }


        #endregion

        private IMvxCommand _showLandingPageCommand;
        /// <summary>
        /// Both commands are created lazily and reused, like NextButtonCommand.
        /// </summary>
        public virtual IMvxCommand ShowLandingPageCommand =>
            _showLandingPageCommand ?? (_showLandingPageCommand = new MvxCommand(ShowLanding));

        private IMvxCommand _completeFacebookAuthCommand;
        public virtual IMvxCommand CompleteFacebookAuthCommand =>
            _completeFacebookAuthCommand ?? (_completeFacebookAuthCommand = new MvxCommand(AuthenticateFacebookWithApi));

        
        #region Utilities

        /// <summary>
        /// The navigation task is not awaited, so callers return immediately.
        /// </summary>
        private void ShowLanding()
        {
            IsNavigating = true;
            _navigationService.Navigate<TalbeTo.Core.ViewModels.Base.LandingViewModel>();
        }

        private void ShowLoginFailedAlert(string message)
        {
            _dialogService.Alert(UiStrings.Login_failed, message, TalbeTo.Core.Resources.UiStrings.Ok);
        }

        /// <summary>
        /// Prefills the username from a JSON "data" entry. It writes _username directly, which
        /// bypasses the Username setter, so no validation or change notification runs. A missing
        /// key leaves the empty string, and a parse failure is ignored.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
			string serializedRequestData = "";
            parameters.Data.TryGetValue("data", out serializedRequestData);
			//If jsonData, save the login details
			if (!string.IsNullOrEmpty(serializedRequestData))
			{
				try
				{
					var LoginRequestData = JsonConvert.DeserializeObject<LoginRequestData>(serializedRequestData);
					_username = LoginRequestData.Email;
				}
				catch (Exception)
				{
				}
			}
		}

        #endregion
    }
}
