/*
 * Picks the first screen at launch from two stored flags: whether the walkthrough is complete and
 * whether auth details exist. A finished walkthrough leads to login when auth details exist, or to
 * sign-up landing otherwise. An unfinished walkthrough leads to the walkthrough unless auth
 * details exist. In that case the user is signed out and no navigation starts.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Mock;
using TalbeTo.Core.ViewModels;
using CyveVia.Core.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace TalbeTo.Core
{
    public class AppStart : MvxAppStart
    {
        readonly IMvxNavigationService _navigationService;

        public AppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService)

        {
            _navigationService = navigationService ?? throw new System.ArgumentNullException(nameof(navigationService));
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {

            Task navigationTask = null;
            IAuthenticationService authenticationService = Mvx.IoCProvider.Resolve<IAuthenticationService>();

            // Example: walkthrough not complete and auth details present takes the sign-out
            // branch, so navigationTask stays null.
            if (SharedAppSettings.WalkthroughComplete)
            {
                if (authenticationService.HasAuthDetails())
                {
                    navigationTask = _navigationService.Navigate<LoginViewModel>();
                }
                else
                {
                    navigationTask = _navigationService.Navigate<SignUpLandingViewModel>();
                }
            }
            else
            {
                if (authenticationService.HasAuthDetails())
                {
                    var memoryCacheService = Mvx.IoCProvider.Resolve<IMemoryCacheService>();
                    // The sign-out task is discarded, so this method returns without waiting for
                    // it.
                    _ = CommonSignOut.SignOut(authenticationService, memoryCacheService);
                }
                else
                {
                    navigationTask = _navigationService.Navigate<WalkthroughParentViewModel>();
                }
            }

            return navigationTask;
        }

        public static void MockInit()
        {
            MockInitializer.InitIfRequired(false);
        }
    }
}
