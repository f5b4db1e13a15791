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
using Xunit.Abstractions;

namespace Jobs.Tests
{
    /// <summary>Issue 16: my plan (subscription, payment details, history, PDF, upgrade, cancel).</summary>
    public class MyPlanTests
    {
        private readonly ITestOutputHelper _out;

        public MyPlanTests(ITestOutputHelper output)
        {
            _out = output;
        }

        private string Do(Device.Device phone, string line)
        {
            var screen = phone.Execute(line);
            _out.WriteLine("> " + line + "\n" + screen);
            return screen;
        }

        [Fact]
        public void Explore()
        {
            var phone = SignIn(NewPro());
            Do(phone, "run ShowMyPlanViewModelCommand");
            Do(phone, "run UpgradePlanCommand");
            Do(phone, "run ChooseMonthly");
            DeviceHooks.TopActivity.FindViewById<Button>(TalbeTo.Droid.Resource.Id.add_pay_method_button).PerformClick();
            Do(phone, "screen");
            ApiServer.Store.SetPaid(true);
            PayByCard();
            Do(phone, "screen");
            Do(phone, "set CardHolderName Pat Quinn");
            Do(phone, "set BillingStreetAddress 1 Main Street");
            Do(phone, "set City Springfield");
            Do(phone, "set ZipCode 62701");
            Do(phone, "set StateSelected #State.14");
            Do(phone, "run SavePaymentDetailToServerCommand");
            Do(phone, "run ViewPdfCommand #SubscriptionHistoryList.1");
            Do(phone, "back");
            Do(phone, "run CancelPlanCommand");
            Do(phone, "press YES");
        }

        /// <summary>What Braintree's drop-in hands back for a card: a nonce, given only by test code.</summary>
        private static void PayByCard()
        {
            var data = new Intent().PutExtra(DropInResult.ExtraDropInResult, new DropInResult { PaymentMethodNonce = new PaymentMethodNonce("fake-valid-nonce") });
            DeviceHooks.DeliverResult(DeviceHooks.TopActivity, 1111, Result.Ok, data);
        }

        private static Device.Device SignIn(string email)
        {
            var phone = JobHost.NewPhone();
            phone.Execute("run GotoLandingViewModelCommand");
            phone.Execute("run ShowSignInViewModelCommand");
            phone.Execute("set Username " + email);
            phone.Execute("set Password Talbeto1!");
            phone.Execute("run NextButtonCommand");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            return phone;
        }

        /// <summary>A new pro on the API stand-in, on the free plan.</summary>
        private static string NewPro()
        {
            var email = $"plan-{Guid.NewGuid():N}@talbeto.test";
            var token = Send(null, "PUT", "/v1/pro/signup", new
            {
                firstName = "Pat", lastName = "Quinn", email, password = "Talbeto1!", businessName = "Quinn Repairs",
                providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
            })["authInfo"]["token"].ToString();
            Send(token, "POST", "/v1/pro/updateprofiletype", new { profileType = "FREEMIUM" });
            return email;
        }

        private static JToken Send(string token, string method, string path, object body)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), JobHost.Api + path)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"),
            };
            request.Headers.Add("X-Auth-Token", token);
            var response = new HttpClient().Send(request);
            Assert.True(response.IsSuccessStatusCode);
            return JObject.Parse(response.Content.ReadAsStringAsync().Result)["message"];
        }
    }
}
