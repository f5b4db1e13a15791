using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Android.App;
using CyveVia.Core.Messages;
using CyveVia.Core.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Tasks;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>Deep links (the app's route to DeepLinkRoutingFacade) and push notifications.</summary>
    public class DeepLinkPushTests
    {
        private const string Link = "talbetoapp://deeplink.example/";

        [Fact]
        public void LinksKeptBeforeSignInAndPushedLaterOpenTheirScreens()
        {
            var (email, taskId) = NewProWithTask();
            var phone = JobHost.NewPhone(Link + "taskdetail?taskId=" + taskId);
            Assert.Equal(Link + "taskdetail?taskId=" + taskId, SharedAppSettings.DeepLinkPostLogin);
            JobHost.DeliverPushToken("fcm-18");
            phone.Execute("run GotoLandingViewModelCommand");
            phone.Execute("run ShowSignInViewModelCommand");
            phone.Execute("set Username " + email);
            phone.Execute("set Password Talbeto1!");
            phone.Execute("run NextButtonCommand");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is TaskEditViewModel task && task.TaskName == "Fix the tap" && SharedAppSettings.DeepLinkPostLogin == ""));
            phone.Execute("back");
            Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            var chatUser = SendBird.SendBirdClient.GetCurrentUser();
            Assert.Contains("fcm-18", (System.Collections.Generic.List<string>)chatUser.GetType().GetProperty("PushTokens", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chatUser));

            Assert.Contains($"Notification: TalbeTo: Task due [", phone.Execute($"push deeplink={Link}taskdetail?taskId={taskId} alert=\"Task due\""));
            phone.Execute("open");
            Assert.Equal("Fix the tap", Assert.IsType<TaskEditViewModel>(JobHost.TopViewModel).TaskName);

            phone.Execute("back");
            phone.Execute($"push deeplink={Link}landing?tabselected=invoices alert=Paid");
            phone.Execute("open");
            var landing = Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            Assert.Equal(LandingViewModel.TabViewModelTypes.IndexOf(typeof(InvoicesViewModel)), landing.SelectedTabIndex);

            phone.Execute($"push deeplink={Link}nosuchtag alert=Other");
            phone.Execute("open");
            Assert.Same(landing, JobHost.TopViewModel);

            phone.Execute($"push deeplink={Link}taskdetail?taskId=nosuchtask alert=\"Task due\"");
            Assert.Contains("Dialog (AlertDialog): Error", phone.Execute("open"));
            Assert.Same(landing, JobHost.TopViewModel);
        }

        [Fact]
        public void TheRouteTakesTheAppsLinksOnlyAndSendsUsersWithoutSignInToSignUp()
        {
            JobHost.NewPhone();
            var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            Assert.True(navigation.CanNavigate(Link + "myaccount").Result);
            Assert.False(navigation.CanNavigate("elsariaapp://elsariaapp.com/directchat?userid=c1").Result);
            Assert.Equal("{\"tabselected\":\"chat\",\"alert\":\"Hi there\"}", DeepLinkRoutingFacade.FormatQueryParamsAsJson(Link + "landing?tabselected=chat;alert=Hi%20there"));
            Assert.Equal("{\"tabselected\":\"quotes\"}", DeepLinkRoutingFacade.FormatQueryParamsAsJson(Link + "landing?tabselected=chat;x;tabselected=quotes;"));

            navigation.Navigate(Link + "MyAccount").Wait();
            Assert.IsType<SignUpLandingViewModel>(JobHost.TopViewModel);
        }

        [Fact]
        public void PushShowsLinkedAndChatMessagesRefreshesQuotesAndDropsTheRest()
        {
            var phone = JobHost.NewPhone();
            var quotes = 0;
            var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<RefreshQuoteReceivedMessage>(m => quotes++);

            Assert.Matches($@"Notification: TalbeTo: New quote \[\d+\] -> {Link}landing\?quoteid=q1", phone.Execute($"push deeplink={Link}landing?quoteid=q1 alert=\"New quote\""));
            Assert.Equal(1, quotes);
            Assert.Matches(@"Notification: TalbeTo: Hi \[\d+\] -> elsariaapp://elsariaapp.com/directchat\?userid=ch-1", phone.Execute("push message=Hi sendbird={channel:{channel_url:'ch-1'}}"));
            Assert.DoesNotContain("Notification", phone.Execute("push message=Plain"));
            Assert.Equal(1, quotes);
            token.Dispose();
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
            return (email, Send(token, "PUT", "/v1/task/media/saveProTaskWithMedia", new { name = "Fix the tap", relatedInfo = new { consumerId } })["taskId"].ToString());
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
