using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Mock.Services;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services;
using Microsoft.AspNetCore.Builder;
using Refit;
using sollalix;
using Xunit;

namespace ApiServer.Tests
{
    /// <summary>
    /// The API stand-in on 127.0.0.1 with a free port. ApiClient reads the URL once, so one server
    /// serves every test here.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly WebApplication _app = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });

        public ServerFixture()
        {
            _app.StartAsync().GetAwaiter().GetResult();
            ConfigurationConstants.ApiServerUrl = _app.Urls.First() + "/api";
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
        }
    }

    public class ApiServerTests : IClassFixture<ServerFixture>
    {
        private static readonly PagingInfo FirstPage = new PagingInfo { FetchSize = 10, NextId = "" };
        private readonly MockSecureStorageService _storage = new MockSecureStorageService();
        private readonly AuthenticationService _auth;

        public ApiServerTests(ServerFixture server)
        {
            _auth = new AuthenticationService(_storage);
        }

        private static string NewEmail() => Guid.NewGuid().ToString("N") + "@mail.test";

        private static string ErrorOf(ApiException e) => ApiClient.Instance.HandleApiException(e).GetErrorMessage();

        private Task<SignUpResponseData> SignUpAsync(string email) =>
            new UserService(_auth, _storage).SignUp(new SignUpRequestData
            {
                FirstName = "Pat", LastName = "Lee", Email = email, Password = "Secret123", BusinessName = "Lee Repairs", ProviderTypeId = "pt-plumbing", PrimaryPhone = "5550100199",
            });

        private async Task<string> SignedInProAsync()
        {
            var email = NewEmail();
            var signUp = await SignUpAsync(email);
            await _auth.AuthenticateAsync(email, "Secret123");
            return signUp.Message.UserProfile.ProId;
        }

        [Fact]
        public async Task SignUpThenSignInWithAWrongAndThenTheRightPassword()
        {
            var email = NewEmail();
            var signUp = await SignUpAsync(email);
            Assert.Equal("com.elsaria.user.already.exists", ErrorOf(await Assert.ThrowsAsync<ApiException>(() => SignUpAsync(email))));

            _auth.DeleteAuthDetails();
            Assert.Equal("com.elsaria.auth.failed", ErrorOf(await Assert.ThrowsAsync<ApiException>(() => _auth.AuthenticateAsync(email, "wrong"))));
            Assert.False(_auth.HasAuthDetails());

            var signIn = await _auth.AuthenticateAsync(email, "Secret123");
            Assert.Equal(signUp.Message.UserProfile.ProId, signIn.Message.UserProfile.ProId);
            Assert.True(_auth.HasAuthDetails());
        }

        [Fact]
        public async Task ACallWithoutAValidTokenIsRefused()
        {
            _auth.DeleteAuthDetails();
            var refused = await Assert.ThrowsAsync<ApiException>(() => new CustomerService(_auth).GetProCustomers(new GetProCustomersRequestData { PagingInfo = FirstPage }));
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        }

        [Fact]
        public async Task ACustomerIsSavedAndReadBack()
        {
            var proId = await SignedInProAsync();
            var customers = new CustomerService(_auth);
            var saved = (await customers.SaveProCustomer(new ProCustomerData { ProId = proId, FirstName = "Kim", LastName = "Ng", Email = NewEmail(), Phone = "5550100111" })).Message.Customers;

            var read = await customers.GetProCustomer(new GetProCustomerRequestData { ProId = proId, ConsumerId = saved.ConsumerId });
            Assert.Equal("Kim", read.Message.Customer.FirstName);
            var list = await customers.GetProCustomers(new GetProCustomersRequestData { ProId = proId, PagingInfo = FirstPage });
            Assert.Equal(saved.ProCustomerId, Assert.Single(list.Message.Customers).ProCustomerId);
        }

        [Fact]
        public async Task ATaskIsSavedAndItsStatusChanged()
        {
            var proId = await SignedInProAsync();
            var tasks = new TaskService(_auth);
            var task = (await tasks.SaveTaskForPro(new ElsaRiaTask { ProId = proId, Name = "Fix the tap", Status = "OPEN" })).Message;

            await tasks.UpdateTaskStatus(new UpdateTaskStatusRequestData { TaskId = task.TaskId, Status = "DONE" });
            Assert.Empty((await tasks.GetTasksForStatus(new GetTasksForStatusRequestData { ProId = proId, Status = "OPEN", PagingInfo = FirstPage })).Message.Tasks);
            var done = await tasks.GetTasksForStatus(new GetTasksForStatusRequestData { ProId = proId, Status = "DONE", PagingInfo = FirstPage });
            Assert.Equal(task.TaskId, Assert.Single(done.Message.Tasks).TaskId);
        }

        [Fact]
        public async Task AnInvoiceIsSavedListedAsDraftSentAndListedAsSent()
        {
            var proId = await SignedInProAsync();
            var customer = (await new CustomerService(_auth).SaveProCustomer(new ProCustomerData { ProId = proId, FirstName = "Kim", LastName = "Ng", Email = NewEmail() })).Message.Customers;
            var invoices = new InvoiceService(_auth);
            var invoice = (await invoices.SaveInvoice(new ElsaRiaInvoice
            {
                ProId = proId, ConsumerId = customer.ConsumerId, Total = 40, InvoiceLine = { new InvoiceLineData { Description = "Labour", Quantity = "2", Price = 20 } },
            })).Message;
            var page = new GetInvoiceRequestData { ProId = proId, PagingInfo = FirstPage };
            Assert.Equal(invoice.InvoiceId, Assert.Single((await invoices.GetDraftInvoices(page)).Message.Invoices).InvoiceId);

            await invoices.SendInvoicePdf(invoice.InvoiceId);
            Assert.Empty((await invoices.GetDraftInvoices(page)).Message.Invoices);
            Assert.Equal(invoice.InvoiceId, Assert.Single((await invoices.GetSentInvoices(page)).Message.Invoices).InvoiceId);
        }

        [Fact]
        public async Task AnUploadIsPutToTheUrlHandedOutAndOnlyWithItsCookie()
        {
            await SignedInProAsync();
            var uploads = new UploadService(_auth);
            var media = (await uploads.RequestImageUploadURLAsync(uploads.GetUniqueUploadUrlRequestDataFor("image/jpeg"))).Message.Media;
            var bytes = new byte[] { 1, 2, 3 };

            await Assert.ThrowsAsync<Exception>(() => uploads.PerformUploadAsync(media.Url.RawUrl, "image/jpeg", bytes));
            await uploads.PerformUploadAsync(media.Url.Url, "image/jpeg", bytes);
            Assert.Equal(bytes, await new HttpClient(new SignedCookieHttpImageClientHandler()).GetByteArrayAsync(media.Url.Url));
        }

        [Fact]
        public async Task APaidPlanIsDeclinedUntilATestSetsPaid()
        {
            var proId = await SignedInProAsync();
            var payments = new PaymentService(_auth);
            var declined = await Assert.ThrowsAsync<ApiException>(() => payments.UpdateProProfileType(new PaymentDetailRequestData(proId, "PREMIUM_MONTHLY")));
            Assert.Equal("com.elsaria.payment.declined", ErrorOf(declined));
            Assert.Equal("ok", (await payments.UpdateProProfileType(new PaymentDetailRequestData(proId, "FREEMIUM"))).Status);

            Store.SetPaid(true);
            try
            {
                await payments.UpdateProProfileType(new PaymentDetailRequestData(proId, "PREMIUM_MONTHLY"));
            }
            finally
            {
                Store.SetPaid(false);
            }
            Assert.Equal("PREMIUM_MONTHLY", (await payments.GetSubscriptionInfo(proId)).Message.CurrentPlan);
        }

        [Fact]
        public async Task TheSeedProSignsInAndSeesTheConsumersQuoteRequest()
        {
            var signIn = await _auth.AuthenticateAsync("pro@talbeto.test", "Talbeto1!");
            var quotes = await new QuoteService(_auth).GetQuotesForStatus(new GetQuotesForStatusRequestData
            {
                ProId = signIn.Message.UserProfile.ProId, Status = "REQUESTED", PagingInfo = FirstPage,
            });
            Assert.Equal("Replace the kitchen sink", Assert.Single(quotes.Message.Quotes).Task.Name);
        }
    }
}
