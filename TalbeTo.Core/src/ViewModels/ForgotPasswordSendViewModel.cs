/*
 * Drives the email entry screen of the password-reset flow. Each Email assignment runs the
 * validator for that property, shows its first error and recomputes whether the send button is
 * enabled and which colour it uses. Sending calls the authentication service, publishes a
 * SendPasswordMessage carrying the address and then navigates to ForgotPasswordSentViewModel; a
 * failure restores the button and shows an alert. The back button does not close this view model
 * itself but publishes ForgotPasswordViewCloseMessage, which ForgotPasswordViewModel handles by
 * closing itself.
 */
using System;
using System.Windows.Input;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmValidation;

namespace TalbeTo.Core.ViewModels
{
    public class ForgotPasswordSendViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private readonly IAuthenticationService _authService;
        private readonly IMvxMessenger _messenger;

        private string _email = string.Empty;
        private string _emailError = string.Empty;
        private bool _showSendingEmailSpinner = false;
        private bool _enableButton = false;
        /// <summary>
        /// Starts with the disabled colour to match _enableButton being false until a valid address
        /// is entered.
        /// </summary>
        private MvxColor _sendBtnColor = ViewConstants.ColorCarnationDisabled;

        public ICommand CloseCommand { get; private set; }

        public ICommand BackButtonCommand { get; private set; }

        public IMvxAsyncCommand ForgotPasswordSentViewModelCommand { get; private set; }

        public ForgotPasswordSendViewModel(
            IMvxNavigationService navigationService,
            IDialogService dialogService,
            IAuthenticationService authService,
            IMvxMessenger messenger)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _authService = authService;
            _messenger = messenger;

            // Rules are registered before anything can set Email, because the Email setter
            // validates immediately.
            AddValidationRules();

            CloseCommand = new MvxAsyncCommand(() => _navigationService.Close(this));
            BackButtonCommand = new MvxCommand(DoCloseMessage);

            // Run after a successful send; IsNavigating is set before navigation is awaited and is
            // not reset here.
            ForgotPasswordSentViewModelCommand = new MvxAsyncCommand(async () =>
            {
                IsNavigating = true;
                await _navigationService.Navigate<ForgotPasswordSentViewModel>();
            });
        }

        private void DoCloseMessage()
        {
            _messenger.Publish(new ForgotPasswordViewCloseMessage(this));
        }

        private IMvxCommand _sendPasswordReminderCommand;
        /// <summary>
        /// Created lazily on first read and cached, so every binding gets the same command
        /// instance.
        /// </summary>
        public virtual IMvxCommand SendPasswordReminderCommand => _sendPasswordReminderCommand ?? (_sendPasswordReminderCommand = new MvxCommand(SendPasswordReminder));

        public string Email
        {
            get { return _email; }
            set
            {
                SetProperty(ref _email, value);
                RaisePropertyChanged();
                var result = Helper.Validator.Validate(() => Email);
                EmailError = result.ErrorList.Count > 0 ? (string)result.ErrorList[0] : "";
                EnableSendButton();
            }
        }

        public string EmailError
        {
            get { return _emailError; }
            set
            {
                SetProperty(ref _emailError, value);
                RaisePropertyChanged(() => EmailError);
            }
        }

        public bool ShowSendingEmailSpinner
        {
            get
            {
                return _showSendingEmailSpinner;
            }
            set
            {
                this.SetProperty(ref _showSendingEmailSpinner, value);
                RaisePropertyChanged(() => ShowSendingEmailSpinner);
            }
        }

        public bool EnableButton
        {
            get { return _enableButton; }
            set { SetProperty(ref _enableButton, value); RaisePropertyChanged(() => EnableButton); }
        }

        private void EnableSendButton()
        {
            // The button is enabled only when the field has content and the current validation
            // error is empty, and the colour follows that result.
            EnableButton = ((!string.IsNullOrEmpty(Email) || !string.IsNullOrWhiteSpace(Email)) && string.IsNullOrEmpty(EmailError));
            SendBtnColor = EnableButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
        }

        private void dialogCallback()
        {
            EnableSendButton();
            ForgotPasswordSentViewModelCommand.Execute();
        }

        private async void SendPasswordReminder()
        {
            try
            {
                // The button is disabled before the request is awaited, so a bound button cannot
                // be tapped again while it runs.
                IsBusy = true;
                EnableButton = false;
                SendBtnColor = ViewConstants.ColorCarnationDisabled;
                string response = await _authService.ResetPassword(Email);
                // Published before navigating, so ForgotPasswordViewModel already holds the
                // address; _email equals Email at this point.
                var message = new SendPasswordMessage(this, _email);
                _messenger.Publish(message);

                ForgotPasswordSentViewModelCommand.Execute();
            }
            catch (Exception ex)
            {
                // Because the method is async void, any failure from ResetPassword lands here
                // rather than reaching the caller. The button state is rebuilt from the current
                // Email and error, and ApiClient turns the exception into the text shown in the
                // alert.
                EnableSendButton();
                ShowSendingEmailSpinner = false;
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
                _dialogService.Alert(UiStrings.Set_password_reminder_failed, errorResponse.GetFormattedString(), UiStrings.Ok);
            }
        }

        public MvxColor SendBtnColor
        {
            get
            {
                return _sendBtnColor;
            }
            set
            {
                SetProperty(ref _sendBtnColor, value);
                RaisePropertyChanged(() => SendBtnColor);
            }
        }

        private void AddValidationRules()
        {
            AddValidationRulesForEmail();
        }

        public void AddValidationRulesForEmail()
        {
            // The required rule supplies the empty-field message, and the pattern rule below
            // covers malformed addresses.
            this.Helper.Validator.AddRequiredRule(() => Email, CyveVia.Core.Resources.UiStrings.SignIn_Email_Empty);
            // The pattern accepts a local part made of dotted atoms or a quoted string, then '@',
            // then either a bracketed four-number address or dotted labels ending in at least two
            // letters.
            this.Helper.Validator.AddRule(nameof(Email), () => RuleResult.Assert(global::System.Text.RegularExpressions.Regex.Matches(Email,
                                                                 @"^(([^<>()[\]\.,;:\s@""]+(\.[^<>()[\]\.,;:\s@""]+)*)|("".+""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$").Count != 0
            , CyveVia.Core.Resources.UiStrings.SignIn_Email_Invalid));
        }

    }
}
