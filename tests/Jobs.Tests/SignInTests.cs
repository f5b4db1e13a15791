using System;
using System.Net;
using System.Net.Http;
using Android.App;
using CyveVia.Core.Resources;
using CyveVia.Core.Utils;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>Sign in, stay signed in, forgot password, sign out.</summary>
    public class SignInTests
    {
        private static Device.Device LoginScreen()
        {
            var device = JobHost.NewPhone();
            device.Execute("run GotoLandingViewModelCommand");
            device.Execute("run ShowSignInViewModelCommand");
            return device;
        }

        [Fact]
        public void ProResetsPasswordSignsInStaysSignedInAndSignsOut()
        {
            var device = LoginScreen();
            device.Execute("run ShowForgotPasswordViewModelCommand");
            device.Execute("set Email pro@talbeto.test");
            device.Execute("run SendPasswordReminderCommand");
            Assert.Contains("== ForgotPasswordSentViewModel", device.Execute("screen"));
            device.Execute("run ForgotPasswordSignInViewCommand");

            JobHost.DeliverPushToken("fcm-token-1");
            device.Execute("set Username pro@talbeto.test");
            device.Execute("set Password Talbeto1!");
            device.Execute("run NextButtonCommand");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            var landing = (LandingViewModel)JobHost.TopViewModel;
            Assert.Equal(("Rivera Plumbing", true), (landing.Name, landing.IsFreemium));
            Assert.True(JobHost.WaitFor(() => !SharedAppSettings.RequiresDeviceRegistration));
            var storage = Mvx.IoCProvider.Resolve<ISecureStorageService>();
            Assert.NotNull(JsonConvert.DeserializeObject<PlatformDeviceInfo>(storage.GetValue(Keys.HkDeviceInformation)).Id);

            device = JobHost.Restart();
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            var token = Mvx.IoCProvider.Resolve<IAuthenticationService>().GetAuthToken();
            device.Execute("run SignOutCommand");
            Assert.IsType<SignUpLandingViewModel>(JobHost.TopViewModel);
            var profile = new HttpRequestMessage(HttpMethod.Get, Environment.GetEnvironmentVariable("TALBETO_API_URL") + "/v1/user");
            profile.Headers.Add("X-Auth-Token", token);
            Assert.Equal(HttpStatusCode.Unauthorized, new HttpClient().Send(profile).StatusCode);

            JobHost.Restart();
            Assert.IsType<SignUpLandingViewModel>(JobHost.TopViewModel);
        }

        [Fact]
        public void LoginOffersSignInOnlyForAnEmailAndAPassword()
        {
            LoginScreen();
            var login = (LoginViewModel)JobHost.TopViewModel;

            login.Username = "";
            Assert.Equal(UiStrings.SignIn_Email_Empty, login.UsernameError);
            login.Username = "pro@talbeto";
            Assert.Equal(UiStrings.SignIn_Email_Invalid, login.UsernameError);
            login.Password = "";
            Assert.Equal(UiStrings.SignIn_Password_Empty, login.PasswordError);
            login.Password = "x";
            Assert.False(login.EnableButton);
            login.Username = "pro@talbeto.test";
            Assert.Equal(("", "", true), (login.UsernameError, login.PasswordError, login.EnableButton));
        }

        [Fact]
        public void WrongPasswordShowsTheServersErrorAndStaysOnLogin()
        {
            var device = LoginScreen();
            device.Execute("set Username pro@talbeto.test");
            device.Execute("set Password wrong");
            device.Execute("run NextButtonCommand");

            Assert.True(JobHost.WaitFor(() => DeviceHooks.OpenDialogs.Count == 1));
            var alert = (AlertDialog)DeviceHooks.OpenDialogs[0];
            Assert.Equal((UiStrings.Login_failed, UiStrings.ResourceManager.GetString("com.elsaria.auth.failed")), (alert.Title, alert.Message));
            Assert.IsType<LoginViewModel>(JobHost.TopViewModel);
        }

        [Fact]
        public void FirstScreenFollowsTheWalkthroughAndTheSavedSignIn()
        {
            var device = JobHost.NewPhone();
            Assert.IsType<WalkthroughParentViewModel>(JobHost.TopViewModel);
            device.Execute("run GotoLandingViewModelCommand");
            JobHost.Restart();
            Assert.IsType<SignUpLandingViewModel>(JobHost.TopViewModel);

            // A sign-in kept from before the walkthrough (settings gone, secure storage kept) is dropped.
            Mvx.IoCProvider.Resolve<IAuthenticationService>().PersistAuthDetails("old-token", "1");
            SharedAppSettings.WalkthroughComplete = false;
            JobHost.Restart();
            Assert.True(JobHost.WaitFor(() => !Mvx.IoCProvider.Resolve<IAuthenticationService>().HasAuthDetails()));
        }
    }
}
