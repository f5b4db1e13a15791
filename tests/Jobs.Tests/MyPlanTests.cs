using System;
using System.IO;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using Android.Widget;
using Com.Braintreepayments.Api.Dropin;
using Com.Braintreepayments.Api.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.SignUp;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>My plan (subscription, payment details, history and its PDF, upgrade, cancel).</summary>
    public class MyPlanTests
    {
        [Fact]
        public void FreeProUpgradesOncePaidOpensTheReceiptAndCancelsBackToFree()
        {
            var (email, token) = NewPro();
            var phone = SignIn(email);
            phone.Execute("run ShowMyPlanViewModelCommand");
            var plan = Assert.IsType<MyPlanViewModel>(JobHost.TopViewModel);
            Assert.Equal(("FREEMIUM", true, 0, ""), (plan.PremiumText, plan.IsFreemiumVisible, plan.SubscriptionHistoryList.Count, plan.MaskedCardNumber));

            phone.Execute("run UpgradePlanCommand");
            phone.Execute("run ChooseMonthly");
            Assert.Equal("$9.99 per month", ((PaymentDetailViewModel)JobHost.TopViewModel).MonthlyPrice);
            var card = DeviceHooks.TopActivity;
            card.FindViewById<Button>(TalbeTo.Droid.Resource.Id.add_pay_method_button).PerformClick();
            Assert.Same(card, DeviceHooks.TopActivity);

            // The test's own card and billing.
            DeviceHooks.DeliverResult(card, 1111, Result.Ok, new Intent().PutExtra(DropInResult.ExtraDropInResult,
                new DropInResult { PaymentMethodNonce = new PaymentMethodNonce("nonce-1111") }));
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is BillingAddressViewModel));
            foreach (var line in new[] { "CardHolderName Pat Quinn", "BillingStreetAddress 1 Main St", "City Springfield", "ZipCode 62701", "StateSelected #State.15" })
            {
                phone.Execute("set " + line);
            }
            ApiServer.Store.SetPaid(true);
            phone.Execute("run SavePaymentDetailToServerCommand");
            ApiServer.Store.SetPaid(false);
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel == plan && plan.IsPremiumVisible && plan.SubscriptionHistoryList.Count == 1));
            Assert.Equal(("PREMIUM", "Monthly", "************1111", ""), (plan.PremiumText, plan.MonthlyYearlyLabel, plan.MaskedCardNumber, plan.CurrentPlanStatusDescription));
            Assert.True(plan.IsPremium);

            phone.Execute("run ViewPdfCommand #SubscriptionHistoryList.1");
            var pdf = Assert.IsType<SubscriptionHistoryPdfViewModel>(JobHost.TopViewModel);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf.PdfPath.Substring(pdf.PdfPath.IndexOf("?file=") + 6)));
            phone.Execute("back");

            phone.Execute("run CancelPlanCommand");
            phone.Execute("press YES");
            Assert.True(JobHost.WaitFor(() => plan.IsFreemiumVisible));
            Assert.StartsWith("Your PREMIUM plan was successfully cancelled", plan.CurrentPlanStatusDescription);
            Assert.Equal("FREEMIUM", Send(token, "GET", "/v1/pro/subscriptioninfo/" + plan.ProId)["currentPlan"].ToString());
        }

        [Fact]
        public void PaidProSeesPlanCardAndHistoryAndKeepsThePlanWhenCancelIsNotConfirmed()
        {
            var (email, token) = NewPro("PREMIUM_YEARLY");
            var phone = SignIn(email);
            phone.Execute("run ShowMyPlanViewModelCommand");
            var plan = Assert.IsType<MyPlanViewModel>(JobHost.TopViewModel);
            Assert.Equal(("PREMIUM", "Yearly", "Pat Quinn", "************4242"), (plan.PremiumText, plan.MonthlyYearlyLabel, plan.CardHolderName, plan.MaskedCardNumber));
            Assert.Equal("$99.99", Assert.Single(plan.SubscriptionHistoryList).SubscriptionPrice);

            phone.Execute("run CancelPlanCommand");
            Assert.Equal("Cancel Premium Plan", ((AlertDialog)Assert.Single(DeviceHooks.OpenDialogs)).Title);
            phone.Execute("press Cancel");
            Assert.Empty(DeviceHooks.OpenDialogs);
            Assert.True(plan.IsPremiumVisible);
            Assert.Equal("PREMIUM_YEARLY", Send(token, "GET", "/v1/pro/subscriptioninfo/" + plan.ProId)["currentPlan"].ToString());
        }

        private static Device.Device SignIn(string email)
        {
            var phone = JobHost.SignIn(email);
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            return phone;
        }

        /// <summary>A new pro on the API stand-in with its plan chosen (a paid one with the test's own card).</summary>
        private static (string Email, string Token) NewPro(string plan = "FREEMIUM")
        {
            var email = $"plan-{Guid.NewGuid():N}@talbeto.test";
            var token = Send(null, "PUT", "/v1/pro/signup", new
            {
                firstName = "Pat", lastName = "Quinn", email, password = "Talbeto1!", businessName = "Quinn Repairs",
                providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
            })["authInfo"]["token"].ToString();
            ApiServer.Store.SetPaid(true);
            Send(token, "POST", "/v1/pro/updateprofiletype", new { profileType = plan, paymentInfo = new { paymentMethodNonce = "nonce-4242", cardHolderName = "Pat Quinn" } });
            ApiServer.Store.SetPaid(false);
            return (email, token);
        }

        private static JToken Send(string token, string method, string path, object body = null) =>
            JobHost.Send(token, new HttpMethod(method), path, body);
    }
}
