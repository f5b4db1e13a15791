/*
 * Landing screen offering sign-in, sign-up and close. Each command navigates or closes through the
 * injected navigation service, and building the view model records in shared settings that the
 * walkthrough is complete.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.Utils;
using TalbeTo.Core.ViewModels.SignUp;

namespace TalbeTo.Core.ViewModels
{
    public class SignUpLandingViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public ICommand CloseCommand { get; private set; }
        public IMvxAsyncCommand ShowSignInViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowSignUpViewModelCommand { get; private set; }

        public SignUpLandingViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
            ShowSignInViewModelCommand = new MvxAsyncCommand(async () =>
            {
                // IsNavigating is set before the navigation is awaited, and neither command resets
                // it.
                IsNavigating = true;
                await _navigationService.Navigate<LoginViewModel>();
            });
            ShowSignUpViewModelCommand = new MvxAsyncCommand(async () =>
            {
                IsNavigating = true;
                await _navigationService.Navigate<SignUpAccInfoViewModel>();
            });
            CloseCommand = new MvxAsyncCommand(async () => await _navigationService.Close(this));
            // Set in the constructor rather than in a command, so merely creating this screen
            // marks the walkthrough done.
            SharedAppSettings.WalkthroughComplete = true;
        }
    }
}
