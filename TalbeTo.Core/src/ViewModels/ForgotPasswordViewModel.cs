/*
 * Hosts the forgot-password screen and is steered by messages from ForgotPasswordSendViewModel
 * rather than by direct calls. A SendPasswordMessage copies the sent address into Email, and a
 * ForgotPasswordViewCloseMessage closes this view model through the navigation service. The result
 * command opens ForgotPasswordResultViewModel, and the deep-link tag "forgotpassword" is exposed
 * statically.
 */
using System;
using System.Windows.Input;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.ViewModels
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private readonly IAuthenticationService _authService;
        /// <summary>
        /// The subscription tokens are kept in fields because the MvvmCross messenger drops a
        /// default weak subscription once its token is garbage-collected.
        /// </summary>
        private readonly MvxSubscriptionToken _token;
        private readonly MvxSubscriptionToken _tokenClose;

        private string _email = string.Empty;
        private string _emailError = string.Empty;
        private bool _enableButton = false;

        public ICommand CloseCommand { get; private set; }

        public IMvxCommand ForgotPasswordResultViewCommand { get; private set; }

        public ForgotPasswordViewModel(
            IMvxNavigationService navigationService,
            IAuthenticationService authService,
            IDialogService dialogService,
            IMvxMessenger messenger)
        {
            _navigationService = navigationService;
            _authService = authService;
            _dialogService = dialogService;

            CloseCommand = new MvxAsyncCommand(() => _navigationService.Close(this));

            ForgotPasswordResultViewCommand = new MvxAsyncCommand(() => _navigationService.Navigate<ForgotPasswordResultViewModel>());

            // Subscriptions start in the constructor, so this view model does not see messages
            // published before it exists.
            _tokenClose = messenger.Subscribe<ForgotPasswordViewCloseMessage>(OnCloseMessage);
            _token = messenger.Subscribe<SendPasswordMessage>(OnSendPasswordMessage);
        }

        private void OnCloseMessage(ForgotPasswordViewCloseMessage forgotPasswordViewCloseMessage)
        {
            // Closing from a message handler means the sender's back button dismisses this screen
            // as well.
            _navigationService.Close(this);
        }

        private void OnSendPasswordMessage(SendPasswordMessage sendPasswordMessage)
        {
            // Assigned through the property so that a bound view updates; no validation runs in
            // this class.
            Email = sendPasswordMessage.Email;
        }

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public string EmailError
        {
            get { return _emailError; }
            set { SetProperty(ref _emailError, value); RaisePropertyChanged(() => EmailError); }
        }

        public bool EnableButton
        {
            get { return _enableButton; }
            set { SetProperty(ref _enableButton, value); RaisePropertyChanged(() => EnableButton); }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public static DeepLink DeepLinkInfo = new DeepLink("forgotpassword");
    }
}
