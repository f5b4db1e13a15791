/*
 * Sends a stored social sign-in token to the authentication service and reacts to the outcome.
 * Views fill socialAuthToken and socialAuthTokenExpiry first, then run one of the Complete
 * commands, which passes a provider string to AuthenticateSocialAuthWithApi. On success the
 * returned auth details are saved and the subclass's SuccessCommand gets the response; otherwise a
 * login-failed alert is shown.
 */
using System;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using ElsaRiaConsumer.Core.Utils;
using CyveVia.Core.Resources;
using MvvmCross.Commands;

namespace CyveVia.Core.ViewModels.Base
{
    /// <summary>
    /// Subclasses must supply SuccessCommand; it runs only after the returned auth details have
    /// been saved.
    /// </summary>
    public abstract class BaseSocialAuthViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the token and expiry that the two public properties below read and write, so they
        /// must be set before a Complete command runs.
        /// </summary>
        private SocialAuthInfo IncomingSocialAuthInfo = new SocialAuthInfo();
        protected readonly IDialogService _dialogService;
        protected readonly IAuthenticationService _authService;

        public BaseSocialAuthViewModel(IDialogService dialogService, IAuthenticationService authService, IMemoryCacheService cacheService)
        : base(cacheService)
        {
             _dialogService = dialogService;
             _authService = authService;
        }
        #region Properties

        protected abstract IMvxCommand<SocialAuthResponseData> SuccessCommand { get; set; }

        public string socialAuthToken { 
            get
            {
                return IncomingSocialAuthInfo.token;
            }
            set
            {
                IncomingSocialAuthInfo.token = value;
            }
        }

        public string socialAuthTokenExpiry
        {
            get
            {
                return IncomingSocialAuthInfo.expiresOn;
            }
            set
            {
                IncomingSocialAuthInfo.expiresOn = value;
            }
        }

        #endregion

        #region Parent Commands

        private IMvxCommand _completeFacebookAuthCommand;
        private IMvxCommand _completeGoogleAuthCommand;
        /// <summary>
        /// While the backing field is null, a new command wrapping the provider's handler is built
        /// on each read.
        /// </summary>
        public virtual IMvxCommand CompleteFacebookAuthCommand => _completeFacebookAuthCommand ?? new MvxCommand(AuthenticateFacebookWithApi);
        public virtual IMvxCommand CompleteGoogleAuthCommand => _completeGoogleAuthCommand ?? new MvxCommand(AuthenticateGoogleWithApi);

        protected async void AuthenticateFacebookWithApi()
        {
             AuthenticateSocialAuthWithApi("facebook");
        }

        protected async void AuthenticateGoogleWithApi()
        {
            AuthenticateSocialAuthWithApi("googleAndroid");
        }
        /// <summary>
        /// The provider string goes straight to the service as the auth type.
        /// </summary>
        protected async void AuthenticateSocialAuthWithApi(string socialAuthType)
        {
            SocialAuthResponseData successResponse = null;

            try
            {
                successResponse = await _authService.AuthenticateSocialAsync(socialAuthType, IncomingSocialAuthInfo.token, IncomingSocialAuthInfo.expiresOn, "");
            }
            catch (Exception ex)
            {
                // The exception is turned into an error response whose formatted text becomes the
                // alert message.
                ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);
                this.ShowLoginFailedAlert(errorResponse.GetFormattedString());
            }
            // IsBusy is cleared whether the call returned or threw.
            IsBusy = false;

            // A null response, including the one left after a caught exception, leads to the
            // default login alert.
            if (successResponse != null)
            {
                // The expiry is stored in its ToString form.
                _authService.PersistAuthDetails(successResponse.Message.AuthInfo.AuthToken, successResponse.Message.AuthInfo.ExpiresOn.ToString());
                SuccessCommand.Execute(successResponse);
            }
            else
            {
                this.ShowLoginFailedAlert(UiStrings.Default_login_alert);
            }

        }


        /// <summary>
        /// Shows a login-failed alert with an Ok button and the given message as its body.
        /// </summary>
        protected void ShowLoginFailedAlert(string message)
        {
            _dialogService.Alert(UiStrings.Login_failed, message, UiStrings.Ok);
        }
        #endregion

    }
}
