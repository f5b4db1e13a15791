/*
 * Confirmation screen of the password-reset flow, reached from ForgotPasswordSendViewModel after a
 * successful send. Close pops this view model, and the sign-in command sets IsNavigating and then
 * navigates to LoginViewModel.
 */
using System;
using System.Windows.Input;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels
{
    public class ForgotPasswordSentViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;

        private string _email = string.Empty;

        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Typed as IMvxCommand although it is built as an MvxAsyncCommand, so an Execute call
        /// starts the navigation without awaiting it.
        /// </summary>
        public IMvxCommand ForgotPasswordSignInViewCommand { get; private set; }

        public ForgotPasswordSentViewModel(
            IMvxNavigationService navigationService, IDialogService dialogService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;

            CloseCommand = new MvxAsyncCommand(() => _navigationService.Close(this));
            ForgotPasswordSignInViewCommand = new MvxAsyncCommand(async () =>
            {
                IsNavigating = true;
                await _navigationService.Navigate<LoginViewModel>();
            });

        }

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); RaisePropertyChanged(); }
        }

    }
}
