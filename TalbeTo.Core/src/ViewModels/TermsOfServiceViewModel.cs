/*
 * Shows the terms of service in a side-menu screen that starts busy. It holds a fixed page address
 * and a back command that closes this view model through the navigation service.
 */
namespace TalbeTo.Core.ViewModels
{
    using System.Threading.Tasks;
    using LanlaRia.Core.Models;
    using LanlaRia.Core.Services.Interfaces;
    using TalbeTo.Core.Constants;
    using TalbeTo.Core.Resources;
    using TalbeTo.Core.ViewModels.Base;
    using CyveVia.Core.Constants;
    using CyveVia.Core.Utils;
    using CyveVia.Core.ViewModels;
    using CyveVia.Core.ViewModels.Base;
    using MvvmCross.Commands;
    using MvvmCross.Navigation;
    using MvvmCross.ViewModels;

    public class TermsOfServiceViewModel : BaseSideMenuViewModel, INavigationBarViewModel, INavigateBackViewModel
    {
        private string _url;

        public TermsOfServiceViewModel(
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService)
            : base(navigationService, cacheService, dialogService)
        {
            // Setting Url raises its change notification, so a bound view picks up the address.
            // IsBusy starts true and nothing in this class sets it back.
            Url = "http://stage1.web.example/terms_conditions";

            IsBusy = true;
            NavigateBackCommand = new MvxAsyncCommand(NavigateBack);
        }

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }
        
        /// <summary>
        /// The title is a literal rather than a UiStrings resource. Image, badge and right-hand
        /// button text stay null.
        /// </summary>
        public string TabTitle => "Terms Of Service";
        public string ImageFileName => null;
        public string BadgeCounter => null;
        public IMvxAsyncCommand NavigateBackCommand { get; set; }
        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public string NavBarRightText { get; set; } = null;
        
        /// <summary>
        /// Closes only this view model, returning to the screen beneath it.
        /// </summary>
        private async Task NavigateBack()
        {
            await _navigationService.Close(this);
        }
    }
}
