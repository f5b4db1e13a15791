/*
 * Backs the app's side menu: it resolves its services, builds one command per menu entry, and
 * exposes header values (avatar, business name, plan type) that are read live from the memory
 * cache on every get rather than stored. The menu commands set IsNavigating before navigating,
 * except the sheet command. Sign-out runs the shared sign-out routine, closes every open view and
 * goes to the sign-up landing page. An UpdateProfileMessage subscription triggers LoadProInfo,
 * which refreshes the cached business name and profile type from the professional service and
 * raises change for all properties so bindings re-read the cache.
 */
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Core.ViewModels.Services;
using CyveVia.Core;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.Utils;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.IoC;

namespace TalbeTo.Core.ViewModels.Base
{
    public class BaseSideMenuViewModel : BaseViewModel
    {
        private readonly IHKViewPresenter _viewPresenter;
        protected readonly IMvxNavigationService _navigationService;
        protected IMvxNavigationService NavigationService => _navigationService;
        private readonly IAuthenticationService _authService;
        public readonly IDialogService _dialogService;
        public readonly IMemoryCacheService _cacheService;
        public readonly IMvxMessenger _messenger;
        /// <summary>
        /// Subscription handle for UpdateProfileMessage. It is kept in a field because the
        /// MvvmCross messenger only keeps the subscription alive while its token is referenced, and
        /// ViewDestroy disposes it.
        /// </summary>
        private readonly MvxSubscriptionToken _token;
        private readonly IProfessionalService _proService;
        /// <summary>
        /// Last professional response from LoadProInfo. Its Message.Pro must be present, or
        /// LoadProInfo throws before it updates the cache.
        /// </summary>
        private DefaultResponseData<GetProfessionalResponseData> _proInfo;

        public IMvxAsyncCommand ShowMyAccountViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowMyPlanViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowListOfServicesPricingViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowBankingInfoViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowTermsOfServiceViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowPrivacyPolicyViewModelCommand { get; private set; }
        public IMvxAsyncCommand ShowQuotesViewModelCommand { get; private set; }

        public IMvxAsyncCommand SignOutCommand { get; private set; }
        public IMvxCommand ShowSheetCommand { get; }
        public IMvxCommand CloseNavigationDrawerCommand { get; }

        /// <summary>
        /// Single-item transformation list that image views can apply so the avatar is cropped to a
        /// circle.
        /// </summary>
        private List<ITransformation> _circleTransform = new List<ITransformation> { new CircleTransformation() };

        /// <summary>
        /// Only navigationService is null-checked. The other services come from the Mvx IoC
        /// container, which must already have IHKViewPresenter, IAuthenticationService,
        /// IMemoryCacheService, IMvxMessenger and IProfessionalService registered, or Resolve
        /// throws.
        /// </summary>
        public BaseSideMenuViewModel(
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService) :
            base(cacheService: cacheService)
        {
            _viewPresenter = Mvx.Resolve<IHKViewPresenter>();
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _authService = Mvx.IoCProvider.Resolve<IAuthenticationService>();
            _dialogService = dialogService;
            _cacheService = Mvx.IoCProvider.Resolve<IMemoryCacheService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _proService = Mvx.IoCProvider.Resolve<IProfessionalService>();
            
            ShowMyAccountViewModelCommand =
                new MvxAsyncCommand(ShowMyAccountVM);

            ShowMyPlanViewModelCommand =
                new MvxAsyncCommand(ShowMyPlanVM);

            ShowListOfServicesPricingViewModelCommand =
                new MvxAsyncCommand(ShowServicesVM);

            ShowBankingInfoViewModelCommand =
                new MvxAsyncCommand(ShowBankingInfoVM);

            ShowTermsOfServiceViewModelCommand =
                new MvxAsyncCommand(
                    ShowTermsOfServiceVM);

            ShowPrivacyPolicyViewModelCommand =
                new MvxAsyncCommand(ShowPrivacyPolicyVM);

            ShowQuotesViewModelCommand =
                new MvxAsyncCommand(ShowQuotesVM);

            SignOutCommand = new MvxAsyncCommand(SignOut);
            
            ShowSheetCommand = new MvxAsyncCommand(showSheet);

            // Each profile update reloads the pro info; the token is kept so the subscription can
            // be disposed when the view is destroyed.
            _token = _messenger.Subscribe<UpdateProfileMessage>(DoUpdateProfile);
        }

        /// <summary>
        /// The message contents are ignored, so any profile update triggers a full reload.
        /// LoadProInfo is not awaited, so the handler returns before the reload finishes.
        /// </summary>
        private void DoUpdateProfile(UpdateProfileMessage message)
        {
            LoadProInfo();
        }
        
        /// <summary>
        /// Fetches the professional by the cached ProId, copies the business name and profile type
        /// into the cache, then raises change for every property. Because Name, AvatarUrl,
        /// IsFreemium and IsPremium read the cache on each get, this is what makes the menu header
        /// show the new values.
        /// </summary>
        public async Task LoadProInfo()
        {
            _proInfo = await _proService.GetProfessional(_cacheService.Get<string>(Keys.ProId));
            // Update the cached info
            var avatarUrl = _cacheService.Get<SignedCookieUrl>(Keys.ProAvatarUrl);
            _cacheService.Set(Keys.ProAvatarUrl, avatarUrl);
            _cacheService.Set(Keys.ProBusinessName, _proInfo.Message.Pro.BusinessName);
            _cacheService.Set(Keys.ProfileType, _proInfo.Message.Pro.ProfileType);

            RaiseAllPropertiesChanged();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The subscription is disposed when the view is destroyed for good, so later
            // UpdateProfileMessages do not reach this instance.
            if (viewFinishing)
            {
                _token?.Dispose();
            }
            base.ViewDestroy(viewFinishing);
        }

        protected async Task SignOut()
        {
            IsNavigating = true;

            await CommonSignOut.SignOut(_authService, _cacheService);

            // Close all existing open windows since when we call back in
            // next it will complain there are multiple root levels due to
            // the windows left open
            await Mvx.IoCProvider.Resolve<IHKViewPresenter>().CloseAll(true);
            
            // Runs only after CloseAll has completed, so the landing page becomes the single root.
            await _navigationService.Navigate<SignUpLandingViewModel>();
        }
        // The purpose of public empty contructor is to prevent `Can't just create MyClass` error
        // https://stackoverflow.com/questions/59833284/missing-default-ctor-for-instance-creation-exception-in-user-controls-mvx
        public BaseSideMenuViewModel()
        {
        }

        public SignedCookieUrl AvatarUrl =>
            _cacheService.Get<SignedCookieUrl>(Keys.ProAvatarUrl);

        public string Name =>
            _cacheService.Get<string>(Keys.ProBusinessName);

        public string ProId =>
            _cacheService.Get<string>(Keys.ProId);

        /// <summary>
        /// Exact, case-sensitive match on "FREEMIUM". A missing (null) profile type gives
        /// IsFreemium false and IsPremium true, and "freemium" in lower case also counts as
        /// premium.
        /// </summary>
        public bool IsFreemium => _cacheService.Get<string>(Keys.ProfileType) == "FREEMIUM";

        public bool IsPremium => _cacheService.Get<string>(Keys.ProfileType) != "FREEMIUM";

        /// <summary>
        /// The setter replaces the list and notifies bindings. The default value already holds the
        /// circle crop.
        /// </summary>
        public List<ITransformation> CircleTransform
        {
            get => _circleTransform;
            set
            {
                _circleTransform = value;
                RaisePropertyChanged(() => CircleTransform);
            }
        }

        /// <summary>
        /// Each Show…VM method follows the same two steps: it sets IsNavigating, then navigates
        /// without parameters to one fixed view model.
        /// </summary>
        private async Task ShowMyAccountVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<MyAccountViewModel>();
        }

        private async Task ShowMyPlanVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<MyPlanViewModel>();
        }

        private async Task ShowServicesVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<ServiceListViewModel>();
        }

        private async Task ShowBankingInfoVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<BankingInfoViewModel>();
        }

        private async Task ShowTermsOfServiceVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<TermsOfServiceViewModel>();
        }


        private async Task ShowPrivacyPolicyVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<PrivacyPolicyViewModel>();
        }


        private async Task ShowQuotesVM()
        {
            IsNavigating = true;
            await _navigationService.Navigate<QuotesViewModel>();
        }

        /// <summary>
        /// Navigates without setting IsNavigating, unlike the other menu targets.
        /// </summary>
        private async Task showSheet()
        {
            await _navigationService.Navigate<SheetViewModel>();
        }
    }
}
