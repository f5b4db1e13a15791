/*
 * Supplies side menu labels to the view. It holds no behaviour beyond its base class, and the
 * labels are static fields taken from UiStrings.
 */
using System;
using TalbeTo.Core.Resources;
using MvvmCross.Navigation;
using LanlaRia.Core.Services.Interfaces;

namespace TalbeTo.Core.ViewModels.Base
{
    public class SideMenuViewModel : BaseSideMenuViewModel
    {

        public SideMenuViewModel(
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService) : base(navigationService, cacheService, dialogService)
        {
        }

        /// <summary>
        /// Static readonly labels are read once, when the type is first used; later changes to what
        /// UiStrings returns are not seen.
        /// </summary>
        public static readonly string StringMyAccountInfo = UiStrings.MyAccountInfo;
        public static readonly string StringMyPlan = UiStrings.MyPlan;
        public static readonly string StringListOfServicesPricing = UiStrings.ListOfServicesPricing;
        public static readonly string StringBankingInfo = UiStrings.BankingInfo;
        /// <summary>
        /// This label is a literal uppercased with the current culture, not a UiStrings entry.
        /// </summary>
        public static readonly string StringQuote = "Quotes".ToUpper();
        public static readonly string StringDashboard = UiStrings.Dashboard;
        public static readonly string StringTermsOfService = UiStrings.TermsOfService;
        public static readonly string StringPrivacyPolicy = UiStrings.PrivacyPolicy;
        public static readonly string StringSignOut = UiStrings.SignOut;

    }
}
