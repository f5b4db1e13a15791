using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Com.Braintreepayments.Api.Dropin;
using Com.Braintreepayments.Api.Models;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.SignUp;
using Xunit;
using UiStrings = TalbeTo.Core.Resources.UiStrings;

namespace Jobs.Tests
{
    /// <summary>Sign up (account, business, plan, payment).</summary>
    public class SignUpTests
    {
        private static Device.Device AccountInfo()
        {
            var device = JobHost.NewPhone();
            device.Execute("run GotoLandingViewModelCommand");
            device.Execute("run ShowSignUpViewModelCommand");
            return device;
        }

        private static void Set(Device.Device device, params string[] lines)
        {
            foreach (var line in lines)
            {
                device.Execute("set " + line);
            }
        }

        /// <summary>Account info filled in, on to business info with a name and phone.</summary>
        private static void BusinessInfo(Device.Device device, string email)
        {
            Set(device, "FirstName Ann", "LastName Lee", "Email " + email, "Password Abcdefg1", "ConfirmPassword Abcdefg1");
            device.Execute("run SignUpProInfoViewCommand");
            Set(device, "CompanyName Lee Works", "MobileNumber 5550100123");
        }

        /// <summary>Provider, a category and the address chosen, then submitted.</summary>
        private static void Submit(Device.Device device)
        {
            Set(device, "ProviderSelected #Provider.2");
            device.Execute("run SelectCategoriesCommand");
            device.Execute("run SelectCategoryCommand #1");
            device.Execute("run DoneCommand");
            Set(device, "StreetAddress 1 Main St");
            device.Execute("run SubmitButtonCommand");
        }

        private static void SignUp(Device.Device device)
        {
            BusinessInfo(device, Guid.NewGuid().ToString("N") + "@lee.test");
            Submit(device);
        }

        [Fact]
        public void NewProSignsUpOnTheFreePlanAndStaysSignedIn()
        {
            var device = AccountInfo();
            SignUp(device);
            device.Execute("run SelectPlanCommand");

            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            var landing = (LandingViewModel)JobHost.TopViewModel;
            Assert.Equal(("Lee Works", true), (landing.Name, landing.IsFreemium));
            JobHost.Restart();
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
        }

        [Fact]
        public void AccountInfoContinuesOnlyWhenEveryFieldHolds()
        {
            AccountInfo();
            var account = (SignUpAccInfoViewModel)JobHost.TopViewModel;
            account.FirstName = "Ann";
            account.LastName = "Lee";
            account.Email = "ann@lee";
            account.Password = "abcdefg1";
            Assert.Equal((CyveVia.Core.Resources.UiStrings.enter_valid_email, UiStrings.password_example), (account.Helper.Errors["Email"], account.Helper.Errors["Password"]));

            account.Email = "ann@lee.test";
            account.Password = "Abcdefg1";
            account.ConfirmPassword = "";
            Assert.Equal(UiStrings.confirm_password_required, account.Helper.Errors["ConfirmPassword"]);
            account.ConfirmPassword = "Abcdefg2";
            Assert.Equal((UiStrings.password_does_not_match, false), (account.Helper.Errors["ConfirmPassword"], account.ContinueButton));
            account.ConfirmPassword = "Abcdefg1";
            Assert.True(account.ContinueButton);
        }

        [Fact]
        public void BusinessInfoNeedsProviderAndCategoriesAndAFreshEmail()
        {
            var device = AccountInfo();
            BusinessInfo(device, "pro@talbeto.test");
            // The provider spinner, never touched, has selected its first row ("Choose a provider").
            device.Execute("run SubmitButtonCommand");
            var business = (SignUpProInfoViewModel)JobHost.TopViewModel;
            Assert.Equal((UiStrings.choose_a_category, UiStrings.choose_a_provider), (business.ChooseCategoryError, business.ProviderSelectedError));

            Submit(device);
            Assert.True(JobHost.WaitFor(() => DeviceHooks.OpenDialogs.Count == 1));
            Assert.StartsWith("A user with these credentials already exist.", ((AlertDialog)DeviceHooks.OpenDialogs[0]).Title);
            Assert.IsType<SignUpProInfoViewModel>(JobHost.TopViewModel);
        }

        [Fact]
        public void PaidPlanIsDeclinedUntilBillingIsPaidThenLands()
        {
            var device = AccountInfo();
            SignUp(device);
            device.Execute("swipe pages left");
            device.Execute("run SelectPlanCommand");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is PaymentDetailViewModel));
            var card = DeviceHooks.TopActivity;
            device.Execute("run ChooseYearly");
            Assert.Equal("$99.99 per year", ((PaymentDetailViewModel)JobHost.TopViewModel).YearlyPrice);

            device.Execute("tap add_pay_method_button");
            Assert.Same(card, DeviceHooks.TopActivity);

            // The test's own card: the drop-in answers with a nonce, billing still declines.
            var paid = new DropInResult { PaymentMethodNonce = new PaymentMethodNonce("test-nonce") };
            DeviceHooks.DeliverResult(card, 1111, Result.Ok, new Intent().PutExtra(DropInResult.ExtraDropInResult, paid));
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is BillingAddressViewModel));
            Set(device, "CardHolderName Ann Lee", "BillingStreetAddress 1 Main St", "City Springfield", "ZipCode 62701", "StateSelected #State.2");
            device.Execute("run SavePaymentDetailToServerCommand");
            Assert.True(JobHost.WaitFor(() => DeviceHooks.OpenDialogs.Count == 1));
            Assert.Equal("Payment Info Saving Failed", ((AlertDialog)DeviceHooks.OpenDialogs[0]).Title);
            device.Execute("press OK");

            ApiServer.Store.SetPaid(true);
            device.Execute("run SavePaymentDetailToServerCommand");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            Assert.True(((LandingViewModel)JobHost.TopViewModel).IsPremium);
        }
    }
}
