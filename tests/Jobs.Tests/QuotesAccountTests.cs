using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Support.V7.Widget.Helper;
using LanlaRia.Core.Models.Quotes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Droid.CustomControls;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>Quotes of a pro on a paid plan, requested by the seed consumer.</summary>
    public class QuotesTests
    {
        [Fact]
        public void PaidProOpensEditsSavesAndSendsAReceivedQuoteAndOpensItsCustomer()
        {
            var pro = Backend.NewPro(paid: true);
            var quoteId = Backend.RequestQuote(pro);
            var device = Backend.SignIn(pro);

            device.Execute("run ShowQuotesViewModelCommand");
            var quotes = Assert.IsType<QuotesViewModel>(JobHost.TopViewModel);
            Assert.True(JobHost.WaitFor(() => quotes.Quotes.Count == 1 && quotes.BadgeCounter == "1"));
            Assert.Equal("REQUESTED", quotes.Quotes[0].QuoteStatus);
            device.Execute("run QuoteSelectedCommand #1");
            Assert.True(JobHost.WaitFor(() => (bool)Backend.Quote(pro, quoteId)["viewed"]));

            device.Execute("run SaveQuoteCommand");
            device.Execute("set WorkDescription New sink and drain");
            device.Execute("set EstimatedCost $250");
            device.Execute("run AddAppointmentCommand");
            device.Execute("run AddAppointmentCommand");
            device.Execute("run RemoveAppointmentCommand #ScheduleDateList.1");
            device.Execute("run SaveQuoteCommand");
            var saved = Backend.Quote(pro, quoteId);
            Assert.Equal(("New sink and drain", "$250", 1), ((string)saved["description"], (string)saved["estimatedCost"], saved["availableTimes"].Count()));

            Assert.Contains("CustomerName = \"Robin Hayes\"", device.Execute("run ViewCustomerCommand"));
            device.Execute("back");
            device.Execute("run SendQuoteCommand");
            Assert.True(quotes.IsSent);
            Assert.True(JobHost.WaitFor(() => quotes.Quotes.SingleOrDefault()?.QuoteStatus == "QUOTED"));
            Assert.Equal("QUOTED", (string)Backend.Quote(pro, quoteId)["status"]);
        }

        [Fact]
        public void SwipedQuoteComesBackOnUndoAndIsDeletedWhenTheSnackbarGoes()
        {
            var pro = Backend.NewPro(paid: true);
            var quoteId = Backend.RequestQuote(pro);
            var device = Backend.SignIn(pro);
            device.Execute("run ShowQuotesViewModelCommand");
            var quotes = (QuotesViewModel)JobHost.TopViewModel;
            Assert.True(JobHost.WaitFor(() => quotes.Quotes.Count == 1));

            device.Execute("swipe #Quotes.1");
            Assert.Contains("Snackbar: Quote deleted  buttons: [UNDO]", device.Execute("screen"));
            device.Execute("press UNDO");
            Assert.Single(quotes.Quotes);

            device.Execute("swipe #Quotes.1");
            device.Execute("run ShowSentCommand");
            Assert.True(JobHost.WaitFor(() => (string)Backend.Quote(pro, quoteId)["status"] == "DELETED_BY_PRO"));
            device.Execute("run ShowReceivedCommand");
            Assert.True(JobHost.WaitFor(() => quotes.ReceivedCount == "0"));
        }

        [Fact]
        public void SavingAQuoteAcceptedMeanwhileAsksForARefresh()
        {
            var pro = Backend.NewPro(paid: true);
            var quoteId = Backend.RequestQuote(pro);
            Backend.Call(pro.Token, HttpMethod.Put, "/v1/quote/save", new Quote { QuoteId = quoteId, Status = "QUOTED", Description = "Sink", EstimatedCost = "$90" });
            var device = Backend.SignIn(pro);
            device.Execute("run ShowQuotesViewModelCommand");
            var quotes = (QuotesViewModel)JobHost.TopViewModel;
            device.Execute("run ShowSentCommand");
            Assert.True(JobHost.WaitFor(() => quotes.Quotes.SingleOrDefault()?.QuoteStatus == "QUOTED"));
            device.Execute("run QuoteSelectedCommand #1");
            device.Execute("run SaveQuoteCommand");

            Backend.Call(Backend.SignIn("consumer@talbeto.test", Backend.Password).Token, HttpMethod.Post, "/v1/quote/selectedtime/save",
                new SaveQuoteSelectedTimeRequest { QuoteId = quoteId, SelectedTime = DateTime.Today.AddDays(3) });
            Assert.Contains("Dialog (AlertDialog): Information changed", device.Execute("run SaveQuoteCommand"));
            device.Execute("press OK");
            device.Execute("run CancelQuoteCommand");
            device.Execute("run CancelQuoteCommand");
            device.Execute("run ShowAcceptedCommand");
            Assert.True(JobHost.WaitFor(() => quotes.Quotes.SingleOrDefault()?.QuoteStatus == "ACCEPTED"));
        }

        [Fact]
        public void EditModeOffersFourTimesAtMostAndCancelDropsTheEdits()
        {
            var pro = Backend.NewPro(paid: true);
            Backend.RequestQuote(pro);
            var device = Backend.SignIn(pro);
            device.Execute("run ShowQuotesViewModelCommand");
            Assert.True(JobHost.WaitFor(() => ((QuotesViewModel)JobHost.TopViewModel).Quotes.Count == 1));
            device.Execute("run QuoteSelectedCommand #1");
            var quote = (QuoteViewEditViewModel)JobHost.TopViewModel;

            device.Execute("run SaveQuoteCommand");
            device.Execute("set WorkDescription Not kept");
            for (var i = 0; i < 5; i++)
            {
                device.Execute("run AddAppointmentCommand");
            }
            Assert.Equal((4, false), (quote.ScheduleDateList.Count, quote.ShowAddTime));
            device.Execute("run CancelQuoteCommand");
            Assert.Equal((true, null, 0), (quote.ViewMode, quote.WorkDescription, quote.ScheduleDateList.Count));
        }
    }

    /// <summary>My account, change password, terms and privacy, banking info.</summary>
    public class MyAccountTests
    {
        [Fact]
        public void ProEditsAccountAndAvatarAndSeesTermsAndPrivacy()
        {
            var pro = Backend.NewPro();
            var device = Backend.SignIn(pro);

            device.Execute("run ShowMyAccountViewModelCommand");
            var account = Assert.IsType<MyAccountViewModel>(JobHost.TopViewModel);
            Assert.True(JobHost.WaitFor(() => account.BusinessName == "Quinn Repairs" && account.ProviderSelected?.Code == "PLUMBING"));
            device.Execute("set BusinessName Quinn and Daughters");
            device.Execute("set PrimaryPhone 5550100399");
            device.Execute("set AddressStreet 2 High Street");
            device.Execute("set AddressStateSelected #AllStates.6");
            device.Execute("run SelectCategoriesCommand");
            device.Execute("run SelectCategoryCommand #2");
            device.Execute("run DoneCommand");
            device.Execute("run NavBarRightActionCommand");
            var saved = Backend.Call(pro.Token, HttpMethod.Get, "/v1/pro/get/" + pro.Id, null);
            Assert.Equal(("Quinn and Daughters", "5550100399", "2 High Street", "CA"), ((string)saved["pro"]["businessName"],
                (string)saved["pro"]["contactInfo"]["phonePrimary"], (string)saved["pro"]["address"]["street"], (string)saved["pro"]["address"]["state"]));
            Assert.Equal(2, saved["categories"].Count());
            device.Execute("run NavigateBackCommand");
            var menu = Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            Assert.True(JobHost.WaitFor(() => menu.Name == "Quinn and Daughters"));

            var picture = Path.Combine(Directory.CreateTempSubdirectory().FullName, "avatar.jpg");
            File.WriteAllBytes(picture, Encoding.ASCII.GetBytes("a picture"));
            device.Execute("run ShowSheetCommand");
            device.Execute("press GalleryLayout");
            device.Execute("pick " + picture);
            Assert.True(JobHost.WaitFor(() => menu.AvatarUrl.Url.Contains("/media/")));
            Assert.Equal("a picture", new HttpClient().GetStringAsync(menu.AvatarUrl.Url).Result);

            Assert.Contains("Url = \"http://stage1.web.example/terms_conditions\"", device.Execute("run ShowTermsOfServiceViewModelCommand"));
            device.Execute("back");
            Assert.Contains("Url = \"http://stage1.web.example/privacy_policy\"", device.Execute("run ShowPrivacyPolicyViewModelCommand"));
        }

        [Fact]
        public void WrongCurrentPasswordShowsTheServersMessageAndTheNewOneSignsIn()
        {
            var pro = Backend.NewPro();
            var device = Backend.SignIn(pro);
            device.Execute("run ShowMyAccountViewModelCommand");
            device.Execute("run ChangePasswordViewCommand");
            device.Execute("set NewPassword Newpass123");
            device.Execute("set CurrentPassword talbeto1!");
            Assert.Contains("SaveButton = False", device.Execute("screen"));

            device.Execute("set CurrentPassword Wrong1234");
            Assert.Contains("Invalid details entered | The current password you entered is not valid", device.Execute("run NavBarRightActionCommand"));
            device.Execute("press Ok");
            device.Execute("set CurrentPassword " + Backend.Password);
            Assert.Contains("Your password has been changed", device.Execute("run NavBarRightActionCommand"));
            Assert.NotNull(Backend.SignIn(pro.Email, "Newpass123").Token);
        }

        [Fact]
        public void ChangingTheEmailAsksFirstThenSavesAndSignsOut()
        {
            var pro = Backend.NewPro();
            var device = Backend.SignIn(pro);
            device.Execute("run ShowMyAccountViewModelCommand");
            var email = "new-" + pro.Email;
            device.Execute("set EmployeeEmail " + email);

            Assert.Contains("buttons: [Go Ahead] [Cancel]", device.Execute("run NavBarRightActionCommand"));
            device.Execute("press Go Ahead");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is SignUpLandingViewModel));
            Assert.NotNull(Backend.SignIn(email, Backend.Password).Token);
        }

        [Fact]
        public void AnInvalidPhoneIsRefusedWithItsOwnMessage()
        {
            var device = Backend.SignIn(Backend.NewPro());
            device.Execute("run ShowMyAccountViewModelCommand");
            device.Execute("set PrimaryPhone 555");

            Assert.Contains("Dialog (AlertDialog): Please enter a valid phone number", device.Execute("run NavBarRightActionCommand"));
        }

        [Fact]
        public void BankingInfoOnAPaidPlanSavesTheAccountAndReadsItBack()
        {
            var pro = Backend.NewPro(paid: true);
            var device = Backend.SignIn(pro);
            device.Execute("run ShowBankingInfoViewModelCommand");
            var banking = Assert.IsType<BankingInfoViewModel>(JobHost.TopViewModel);
            Assert.True(banking.DoesNotHaveBankingInfo);

            device.Execute("set BankAccountHolderSelected #BankAccountHolderTypes.2");
            device.Execute("set FirstName Pat");
            device.Execute("set LastName Quinn");
            device.Execute("set AccountPurposeSelected #AccountPurposeTypes.2");
            device.Execute("set AccountNumber abc1234");
            device.Execute("set BranchCode 123456789");
            Assert.False(banking.SaveButton);
            device.Execute("set AccountNumber 12-3456");
            device.Execute("set BranchCode 12345678");
            Assert.False(banking.SaveButton);
            device.Execute("set BranchCode 123456789");
            Assert.True(banking.SaveButton);
            Assert.Contains("Toast: Save successful", device.Execute("run NavBarRightActionCommand"));

            device.Execute("run NavigateBackCommand");
            device.Execute("run ShowBankingInfoViewModelCommand");
            banking = (BankingInfoViewModel)JobHost.TopViewModel;
            Assert.True(JobHost.WaitFor(() => banking.HasBankingInfo));
            Assert.Equal(("Pat", "Quinn", "12-3456", "123456789", "Savings"),
                (banking.FirstName, banking.LastName, banking.AccountNumber, banking.BranchCode, banking.AccountPurposeSelected.Description));
        }
    }

    /// <summary>Accounts and the seed consumer's calls on the API stand-in, as other apps (or the server's users) make them.</summary>
    internal static class Backend
    {
        public const string Password = "Talbeto1!";

        public sealed class User
        {
            public string Email;
            public string Token;
            public string Id;
        }

        /// <summary>A new pro with its plan chosen; a paid plan needs billing to say paid for that call only.</summary>
        public static User NewPro(bool paid = false)
        {
            var email = $"pro-{Guid.NewGuid():N}@talbeto.test";
            var answer = Call(null, HttpMethod.Put, "/v1/pro/signup", new
            {
                firstName = "Pat", lastName = "Quinn", email, password = Password, businessName = "Quinn Repairs",
                providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
                street = "1 Main Street", city = "Springfield", state = "IL", zip = "62701", countryCode = "US",
            });
            var pro = new User { Email = email, Token = (string)answer["authInfo"]["token"], Id = (string)answer["userProfile"]["proId"] };
            ApiServer.Store.SetPaid(paid);
            Call(pro.Token, HttpMethod.Post, "/v1/pro/updateprofiletype", new { profileType = paid ? "PREMIUM_MONTHLY" : "FREEMIUM" });
            ApiServer.Store.SetPaid(false);
            return pro;
        }

        public static User SignIn(string email, string password)
        {
            var answer = Call(null, HttpMethod.Post, "/v1/user/signin", new { email, password });
            return new User { Email = email, Token = (string)answer["authInfo"]["token"], Id = (string)answer["userProfile"]["userId"] };
        }

        /// <summary>The seed consumer asks the pro to quote for a new task of its home.</summary>
        public static string RequestQuote(User pro)
        {
            var consumer = SignIn("consumer@talbeto.test", Password);
            var propertyId = (string)Call(consumer.Token, HttpMethod.Get, "/v1/property/" + consumer.Id, null)["properties"][0]["propertyId"];
            var taskId = (string)Call(consumer.Token, HttpMethod.Put, "/v1/task/media/saveConsumerTaskWithMedia", new { name = "Replace the kitchen sink", propertyId })["taskId"];
            return (string)Call(consumer.Token, HttpMethod.Post, "/v1/quote/requestfrompro", new { taskId, proId = pro.Id })["quotes"][0]["quote"]["quoteId"];
        }

        public static JToken Quote(User pro, string quoteId) =>
            Call(pro.Token, HttpMethod.Post, "/v1/quote/pro/status", new { pagingInfo = new { fetchSize = 0 } })["quotes"]
                .Select(q => q["quote"]).Single(q => (string)q["quoteId"] == quoteId);

        /// <summary>A phone on which the pro has signed in and landed.</summary>
        public static Device.Device SignIn(User pro)
        {
            var device = JobHost.SignIn(pro.Email, Password);
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            return device;
        }

        public static JToken Call(string token, HttpMethod method, string path, object body) => JobHost.Send(token, method, path, body);
    }
}
