/*
 * Holds a web page address for a side-menu screen and supplies the navigation-bar and
 * back-navigation members its views bind to. The constructor sets the address through the Url
 * setter, marks the screen busy, and builds a back command that closes this view model through the
 * inherited navigation service.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CyveVia.Core.ViewModels.Base;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Utils;
using TalbeTo.Core.Services;
using System;

namespace TalbeTo.Core.ViewModels
{
    public class PrivacyPolicyViewModel
        : BaseSideMenuViewModel, INavigationBarViewModel, INavigateBackViewModel
    {
        #region Instance Variables
       

        protected string _url;
    	#endregion
        #region Properties
    

        public string TabTitle => "Privacy Policy";

        public string ImageFileName => null;

        public string BadgeCounter => null;

        public IMvxAsyncCommand NavigateBackCommand { get; set; }
        public IMvxViewModel ParentViewModel { get; set; }

        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }

        /// <summary>
        /// NavBarRightText and NavBarRightActionCommand start as null, so no right-hand action
        /// exists unless a caller assigns them.
        /// </summary>
        public string NavBarRightText { get; set; } = null;
        #endregion

        #region Constructor
        public PrivacyPolicyViewModel(
              IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService)
            : base(navigationService, cacheService, dialogService)
        {
            // Assigned through the property rather than the field, so a change notification is
            // raised during construction.
            Url = "http://stage1.web.example/privacy_policy";
            // The screen starts out busy; nothing in this class sets IsBusy back to false.
            IsBusy = true;
            NavigateBackCommand = new MvxAsyncCommand(async () =>
            {
                await _navigationService.Close(this);

            });
          
        }

      
        #endregion
        #region Methods
        public string Url
        {
            get
            {
                return _url;
            }

            set
            {
                _url = value;
                // Raising the notification lets bound views pick up a new address whenever it is
                // replaced.
                RaisePropertyChanged(() => Url);
            }
        }
        #endregion
    }
}
