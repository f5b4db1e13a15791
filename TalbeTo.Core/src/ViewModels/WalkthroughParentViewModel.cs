/*
 * View model for the walkthrough parent screen, whose one working action sends the user on to the
 * sign-up landing screen. The services come in through the constructor.
 */
using System;
using System.Windows.Input;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.ViewModels
{
	public class WalkthroughParentViewModel : BaseViewModel
	{
		private readonly IMvxNavigationService _navigationService;
		private readonly IDialogService _dialogService;
		private readonly IAuthenticationService _authService;
		public ICommand CloseCommand { get; private set; }

        public IMvxAsyncCommand GotoLandingViewModelCommand { get; private set; }


		public WalkthroughParentViewModel(IMvxNavigationService navigationService,
											IDialogService dialogService,
											IAuthenticationService authService)
		{
			_navigationService = navigationService;
			_dialogService = dialogService;
			_authService = authService;

			GotoLandingViewModelCommand = new MvxAsyncCommand(async () =>
			{
				// Set before the await, so the flag is already true while navigation runs.
				IsNavigating = true;
				await _navigationService.Navigate<SignUpLandingViewModel>();
			});
		}
	}
}
