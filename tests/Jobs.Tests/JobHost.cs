using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Android.App;
using MvvmCross.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jobs.Tests
{
    /// <summary>
    /// Shared plumbing of the job tests: one API stand-in for the whole process (LanlaRia.Core's ApiClient reads its
    /// URL once), a new phone (empty store) per test, and the app booted on the device as a phone does.
    /// </summary>
    public static class JobHost
    {
        private static readonly Lazy<string> ApiUrl = new Lazy<string>(() =>
        {
            var server = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().GetAwaiter().GetResult();
            var url = server.Urls.First() + "/api";
            Environment.SetEnvironmentVariable("TALBETO_API_URL", url);
            return url;
        });

        /// <summary>The API stand-in's base URL (as TALBETO_API_URL), started on first use.</summary>
        public static string Api => ApiUrl.Value;

        private static readonly HttpClient Http = new HttpClient();

        /// <summary>A call to the API stand-in with a sign-in token (setting up a test's data); fails the test unless it succeeds.</summary>
        public static JToken Send(string token, HttpMethod method, string path, object body = null)
        {
            var request = new HttpRequestMessage(method, Api + path);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            request.Headers.Add("X-Auth-Token", token);
            var response = Http.SendAsync(request).GetAwaiter().GetResult();
            var json = JObject.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            Assert.True(response.IsSuccessStatusCode, json.ToString());
            return json["message"];
        }

        /// <summary>A new phone on which the user goes from the walkthrough to the login screen and signs in.</summary>
        public static Device.Device SignIn(string email, string password = "Talbeto1!")
        {
            var device = NewPhone();
            device.Execute("run GotoLandingViewModelCommand");
            device.Execute("run ShowSignInViewModelCommand");
            device.Execute("set Username " + email);
            device.Execute("set Password " + password);
            device.Execute("run NextButtonCommand");
            return device;
        }

        /// <summary>A new phone: empty store, billing unpaid, the app started from its launcher.</summary>
        public static Device.Device NewPhone(string deepLink = null)
        {
            _ = ApiUrl.Value;
            Environment.SetEnvironmentVariable("TALBETO_DATA_DIR", Directory.CreateTempSubdirectory().FullName);
            ApiServer.Store.SetPaid(false);
            return Restart(deepLink);
        }

        /// <summary>
        /// The app's process ends (its screens and dialogs go, the phone's store stays) and the app is started again.
        /// </summary>
        public static Device.Device Restart(string deepLink = null)
        {
            foreach (var dialog in DeviceHooks.OpenDialogs.Reverse())
            {
                dialog.Dismiss();
            }
            foreach (var activity in DeviceHooks.Activities.Reverse())
            {
                activity.Finish();
            }
            MvvmCross.Base.MvxSingleton.ClearAllSingletons();
            var device = new Device.Device();
            device.Boot(deepLink);
            return device;
        }

        /// <summary>What Firebase does on a new phone: hands the app's instance-id service its token.</summary>
        public static void DeliverPushToken(string token)
        {
            Firebase.Iid.FirebaseInstanceId.Instance.Token = token;
            new FCMClient.MyFirebaseIIDService().OnTokenRefresh();
        }

        /// <summary>The view model of the screen on top.</summary>
        public static object TopViewModel => (DeviceHooks.TopActivity as IMvxView)?.ViewModel;

        /// <summary>Waits (at most 20 s) for what the app does after a line whose work runs on (async void).</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}
