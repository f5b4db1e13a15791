using System;
using System.Net.Http;
using System.Text;
using Android.App;
using CyveVia.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using Xunit;
using Xunit.Abstractions;

namespace Jobs.Tests
{
    /// <summary>Issue 18: deep links and push notifications.</summary>
    public class DeepLinkPushTests
    {
        private const string Link = "talbetoapp://deeplink.example/";
        private readonly ITestOutputHelper _out;

        public DeepLinkPushTests(ITestOutputHelper output)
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
            var (email, taskId) = NewProWithTask();
            var phone = JobHost.NewPhone(Link + "taskdetail?taskId=" + taskId);
            _out.WriteLine("kept: " + SharedAppSettings.DeepLinkPostLogin);
            Do(phone, "run GotoLandingViewModelCommand");
            Do(phone, "run ShowSignInViewModelCommand");
            Do(phone, "set Username " + email);
            Do(phone, "set Password Talbeto1!");
            Do(phone, "run NextButtonCommand");
            _out.WriteLine("kept: " + SharedAppSettings.DeepLinkPostLogin);
            Do(phone, $"push deeplink={Link}taskdetail?taskId={taskId} alert=\"Task due\"");
            Do(phone, "open");
            Do(phone, $"push deeplink={Link}nosuchtag alert=Other");
            Do(phone, "open");
            Do(phone, $"push deeplink={Link}landing?quoteid=q1 alert=Quote");
            Do(phone, "open");
            Do(phone, "push message=Hi sendbird={\"channel\":{\"channel_url\":\"ch-1\"}}");
            Do(phone, "open");
            Do(phone, $"push deeplink={Link}login?email=a@b.test alert=L");
            Do(phone, "open");
        }

        /// <summary>A new pro on the API stand-in, on the free plan, with a customer and a task.</summary>
        private static (string Email, string TaskId) NewProWithTask()
        {
            var email = $"link-{Guid.NewGuid():N}@talbeto.test";
            var token = Send(null, "PUT", "/v1/pro/signup", new
            {
                firstName = "Pat", lastName = "Quinn", email, password = "Talbeto1!", businessName = "Quinn Repairs",
                providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
            })["authInfo"]["token"].ToString();
            Send(token, "POST", "/v1/pro/updateprofiletype", new { profileType = "FREEMIUM" });
            var consumerId = Send(token, "PUT", "/v1/pro/customer/save", new
            {
                firstName = "Alex", lastName = "Morgan", email = $"alex.{Guid.NewGuid():N}@example.test",
                address = new { street = "2 Oak Road", city = "Springfield", state = "IL", zip = "62701" },
            })["customers"]["consumerId"].ToString();
            var taskId = Send(token, "PUT", "/v1/task/media/saveProTaskWithMedia", new { name = "Fix the tap", relatedInfo = new { consumerId } })["taskId"].ToString();
            return (email, taskId);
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
