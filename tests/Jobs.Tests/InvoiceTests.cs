using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using Com.Braintreepayments.Api.Dropin;
using Com.Braintreepayments.Api.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Droid.CustomControls;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// A pro made on the API stand-in (a customer, a priced service, a done task) invoices on the phone.
    /// </summary>
    public class InvoiceTests
    {
        [Fact]
        public void ProInvoicesACustomerSendsItPreviewsThePdfAndCollectsCash()
        {
            var pro = Pro.SignUp();
            var phone = SignIn(pro);
            var landing = (LandingViewModel)JobHost.TopViewModel;
            var list = (InvoicesViewModel)landing.TabViewModels[3];
            var home = (HomeViewModel)landing.TabViewModels[0];
            phone.Execute("set SelectedTabIndex 3");

            phone.Execute("run AddInvoiceCommand");
            phone.Execute("run SelectCustomerCommand");
            phone.Execute("run ViewCustomerCommand #1");
            phone.Execute("run AddServiceCommand");
            phone.Execute("run AddServiceCommand #Services.1");
            phone.Execute("run AddServiceCommand");
            phone.Execute("run AddTaskCommand #Tasks.1");
            phone.Execute("set #InvoiceServiceList.2.ServicePriceString 40");
            phone.Execute("run AddMaterialCommand");
            phone.Execute("set #InvoiceMaterialList.1.MaterialName Washers");
            phone.Execute("set #InvoiceMaterialList.1.MaterialPriceString 15");
            phone.Execute("run UpdateTotalCommand");
            var invoice = (InvoiceMaintainViewModel)JobHost.TopViewModel;
            Assert.Equal(("Alex Morgan", 120m), (invoice.CustomerName, invoice.Total));
            phone.Execute("set DiscountString 20");
            Assert.Equal(100m, invoice.Total);
            phone.Execute("run ClickPercentDiscountCommand");
            Assert.Equal(96m, invoice.Total);
            phone.Execute("run SaveInvoiceCommand");
            var draft = Assert.Single(pro.Invoices("draft"));
            Assert.Equal((96m, "PERCENTAGE", 3), ((decimal)draft["total"], (string)draft["discountType"], draft["invoiceLines"].Count()));
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 1 && list.DraftCount == "1"));

            phone.Execute("run InvoiceSelectedCommand #Invoices.1");
            phone.Execute("run SendInvoiceEmailCommand");
            Assert.Single(pro.Invoices("sent"));
            Assert.True(JobHost.WaitFor(() => list.IsSent && list.Invoices.Count == 1 && home.Invoices.Count == 1));

            phone.Execute("run InvoiceSelectedCommand #Invoices.1");
            phone.Execute("run PreviewPdfInvoiceCommand");
            var pdf = ((InvoiceViewPdfViewModel)JobHost.TopViewModel).PdfPath;
            var text = File.ReadAllText(pdf.Substring(pdf.IndexOf("file=") + 5));
            Assert.StartsWith("%PDF", text);
            Assert.Contains("Total: 96.00", text);
            phone.Execute("back");

            phone.Execute("run CollectPaymentCommand");
            phone.Execute("run PayWithCashCommand");
            phone.Execute("press Yes");
            Assert.Equal("CASH", (string)Assert.Single(pro.Invoices("paid"))["paymentType"]);
            Assert.Equal("paid_cash_badge", ((InvoiceMaintainViewModel)JobHost.TopViewModel).InvoiceBadge);
            Assert.True(JobHost.WaitFor(() => list.IsPaid && list.Invoices.Count == 1 && home.Invoices.Count == 0));
        }

        [Fact]
        public void CardPaymentStaysUnpaidUntilTheCardIsCharged()
        {
            var pro = Pro.SignUp();
            pro.Post("/v1/invoice/save", new { consumerId = pro.Customer, sendDate = DateTime.Now, total = 30, invoiceLines = new[] { new { description = "Fix", price = 30 } } });
            var phone = SignIn(pro);
            phone.Execute("set SelectedTabIndex 3");
            phone.Execute("run ShowSentCommand");
            phone.Execute("run InvoiceSelectedCommand #Invoices.1");
            phone.Execute("run CollectPaymentCommand");
            var collect = (CollectPaymentViewModel)JobHost.TopViewModel;
            var view = DeviceHooks.TopActivity;
            string toast = null;
            Action<Android.Widget.Toast> onToast = t => toast = t.Text;
            DeviceHooks.ToastShown += onToast;
            try
            {
                phone.Execute("run PayWithCreditCardCommand");
                phone.Execute("press Yes");
                phone.Execute("press Collect Payment Robin Hayes");
                Assert.True(collect.IsResetPaymentMethods);
                Assert.Same(collect, JobHost.TopViewModel);

                var card = new Intent().PutExtra(DropInResult.ExtraDropInResult, new DropInResult { PaymentMethodNonce = new PaymentMethodNonce("nonce-1111") });
                DeviceHooks.DeliverResult(view, 1111, Result.Ok, card);
                Assert.True(JobHost.WaitFor(() => toast == "Payment unsuccessful"));
                Assert.Single(pro.Invoices("sent"));

                ApiServer.Store.SetPaid(true);
                DeviceHooks.DeliverResult(view, 1111, Result.Ok, card);
                Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is InvoiceMaintainViewModel { IsCollected: true }));
                Assert.Equal("CREDIT CARD", (string)Assert.Single(pro.Invoices("paid"))["paymentType"]);
            }
            finally
            {
                DeviceHooks.ToastShown -= onToast;
                ApiServer.Store.SetPaid(false);
            }
        }

        [Fact]
        public void DraftsArePagedByTenAndASwipedDraftIsDeleted()
        {
            var pro = Pro.SignUp();
            for (var i = 1; i <= 11; i++)
            {
                pro.Post("/v1/invoice/save", new { consumerId = pro.Customer, total = i, invoiceLines = new[] { new { description = "Line " + i, price = i } } });
            }
            var phone = SignIn(pro);
            var list = (InvoicesViewModel)((LandingViewModel)JobHost.TopViewModel).TabViewModels[3];
            phone.Execute("set SelectedTabIndex 3");
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 10 && list.DraftCount == "11"));
            list.Paging.FetchNextPageCommand.Execute(null);
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 11));

            var gone = list.Invoices[0];
            phone.Execute("swipe #Invoices.1");
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 10 && list.DraftCount == "10"));
            Assert.DoesNotContain(pro.Invoices("draft"), i => (string)i["invoiceId"] == gone.Invoice.InvoiceId);

            pro.Post("/v1/invoice/save", new { consumerId = pro.Customer, sendDate = DateTime.Now, total = 30, invoiceLines = new[] { new { description = "Fix", price = 30 } } });
            phone.Execute("run ShowSentCommand");
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 1));
            Assert.Contains("The row does not move left", phone.Execute("swipe #Invoices.1"));
            Assert.Single(pro.Invoices("sent"));
        }

        [Fact]
        public void AnInvoiceEditedAndSavedKeepsItsDate()
        {
            var pro = Pro.SignUp();
            pro.Post("/v1/invoice/save", new { consumerId = pro.Customer, date = new DateTime(2026, 1, 5), total = 30, invoiceLines = new[] { new { description = "Fix", price = 30, proServiceId = "s1" } } });
            var phone = SignIn(pro);
            var list = (InvoicesViewModel)((LandingViewModel)JobHost.TopViewModel).TabViewModels[3];
            phone.Execute("set SelectedTabIndex 3");
            Assert.True(JobHost.WaitFor(() => list.Invoices.Count == 1));
            phone.Execute("run InvoiceSelectedCommand #Invoices.1");
            phone.Execute("run SaveOrSendInvoiceEmailCommand");
            phone.Execute("run SaveOrSendInvoiceEmailCommand");

            Assert.Equal(new DateTime(2026, 1, 5), DateTimeOffset.FromUnixTimeMilliseconds((long)Assert.Single(pro.Invoices("draft"))["date"]).LocalDateTime.Date);
        }

        /// <summary>Lines: 2 x 12.50 of a service, a task at 0, a 25.00 material: 50.00 before the discount.</summary>
        [Theory]
        [InlineData(false, "10", 40, "")]
        [InlineData(false, "60", 50, "Total greater than Discount")]
        [InlineData(true, "10", 45, "")]
        [InlineData(true, "120", 50, "Percent cant be greater than 100")]
        public void TotalIsTheLinesLessTheDiscountWhichMayNotExceedThem(bool percent, string discount, decimal total, string error)
        {
            var invoice = NewInvoiceScreen();
            invoice.Invoice.Invoice.InvoiceLine.AddRange(new[]
            {
                new InvoiceLineData { ProServiceId = "s1", Description = "Labour", Price = 12.5m, Quantity = "2.00" },
                new InvoiceLineData { TaskId = "t1", Description = "Fit a washer" },
                new InvoiceLineData { Description = "Washers", Price = 25m },
            });
            invoice.LoadInvoiceServiceAndMaterialList();
            invoice.IsPercentDiscount = percent;
            invoice.DiscountString = discount;

            Assert.Equal((total, error, error == ""), (invoice.Total, invoice.DiscountError, invoice.SaveInvoiceButton));
        }

        /// <summary>An invoice's dates put it in its list; the screen offers what that list allows.</summary>
        [Theory]
        [InlineData(false, false, null, "invoice_draft_badge", "draft", "invoice_draft_badge", "Edit", false)]
        [InlineData(true, false, null, "invoice_sent_badge", "sent", "invoice_sent_badge", "Resend", true)]
        [InlineData(true, true, "CHEQUE", "invoice_paid_badge", "paid", "paid_check_badge", "Edit", false)]
        public void DatesDecideTheListAndWhatTheScreenOffers(bool sent, bool paid, string paymentType, string listBadge, string type, string badge, string action, bool collect)
        {
            var stored = new ElsaRiaInvoice { InvoiceId = "i1", SendDate = sent ? DateTime.Now : (DateTime?)null, PaidDate = paid ? DateTime.Now : (DateTime?)null, PaymentType = paymentType };
            var invoice = NewInvoiceScreen();
            invoice.Prepare(new HkInvoice(stored, null));

            Assert.Equal(listBadge, invoice.Invoice.InvoiceListBadgeString);
            Assert.Equal((type, badge, action, collect), (invoice.InvoiceType, invoice.InvoiceBadge, invoice.EditSave, invoice.IsCollectPaymentVisible));
        }

        private static InvoiceMaintainViewModel NewInvoiceScreen() =>
            new InvoiceMaintainViewModel(null, null, new MemoryCacheService(), null, new MvxMessengerHub());

        private static Device.Device SignIn(Pro pro)
        {
            var phone = JobHost.SignIn(pro.Email, Pro.Password);
            Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            return phone;
        }

        /// <summary>A pro on the API stand-in with a customer (Alex Morgan), a priced service and a done task for Alex.</summary>
        private sealed class Pro
        {
            public const string Password = "Talbeto1!";
            private string _token;

            public string Email { get; private set; }
            public string Customer { get; private set; }

            public static Pro SignUp()
            {
                var pro = new Pro { Email = $"pro-{Guid.NewGuid():N}@talbeto.test" };
                pro._token = (string)pro.Send(HttpMethod.Put, "/v1/pro/signup", new
                {
                    firstName = "Pat", lastName = "Quinn", email = pro.Email, password = Password, businessName = "Quinn Repairs",
                    providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
                })["authInfo"]["token"];
                pro.Post("/v1/pro/updateprofiletype", new { profileType = "FREEMIUM" });
                pro.Customer = (string)pro.Send(HttpMethod.Put, "/v1/pro/customer/save", new
                {
                    firstName = "Alex", lastName = "Morgan", email = $"alex.{Guid.NewGuid():N}@example.test",
                    address = new { street = "2 Oak Road", city = "Springfield", state = "IL", zip = "62701" },
                })["customers"]["consumerId"];
                pro.Post("/v1/invoice/proservice/save", new { description = "Fix a tap", quantity = 1, price = 65 });
                var task = (string)pro.Send(HttpMethod.Put, "/v1/task/media/saveProTaskWithMedia", new { name = "Fit a washer", relatedInfo = new { consumerId = pro.Customer } })["taskId"];
                pro.Post("/v1/task/status/update", new { taskId = task, status = "DONE" });
                return pro;
            }

            public JArray Invoices(string list) => (JArray)Post($"/v1/invoice/{list}/list", new { pagingInfo = new { fetchSize = 0 } })["invoices"];

            public JToken Post(string path, object body) => Send(HttpMethod.Post, path, body);

            private JToken Send(HttpMethod method, string path, object body) => JobHost.Send(_token, method, path, body);
        }
    }
}
