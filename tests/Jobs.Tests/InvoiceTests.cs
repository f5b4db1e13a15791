using System;
using System.IO;
using System.Linq;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Invoices;
using Xunit;
using Xunit.Abstractions;

namespace Jobs.Tests
{
    public class InvoiceTests
    {
        private readonly ITestOutputHelper _out;

        public InvoiceTests(ITestOutputHelper output)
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
        public void Explore2()
        {
            var phone = JobHost.NewPhone();
            Do(phone, "run GotoLandingViewModelCommand");
            Do(phone, "run ShowSignInViewModelCommand");
            Do(phone, "set Username pro@talbeto.test");
            Do(phone, "set Password Talbeto1!");
            Do(phone, "run NextButtonCommand");
            Do(phone, "run RenderViewModelsCommand");
            Do(phone, "set SelectedTabIndex 3");
            var invoices = Mvx.IoCProvider.Resolve<IInvoiceService>();
            var customers = Mvx.IoCProvider.Resolve<ICustomerService>();
            var cust = customers.GetProCustomers(new LanlaRia.Core.Models.User.GetProCustomersRequestData { ProId = ((LandingViewModel)JobHost.TopViewModel).ProId, PagingInfo = new LanlaRia.Core.Models.PagingInfo { FetchSize = 10, NextId = "" } }).Result.Message.Customers.First();
            invoices.SaveInvoice(new LanlaRia.Core.Models.Invoice.ElsaRiaInvoice { ConsumerId = cust.ConsumerId, ProId = cust.ProId, CustomerName = "x", Total = 20, DiscountType = "AMOUNT", InvoiceLine = { new LanlaRia.Core.Models.Invoice.InvoiceLineData { ProServiceId = "svc-callout", Description = "Call-out", Price = 20, Quantity = "1.00" } } }).Wait();
            invoices.SaveInvoice(new LanlaRia.Core.Models.Invoice.ElsaRiaInvoice { ConsumerId = cust.ConsumerId, ProId = cust.ProId, CustomerName = "x", Total = 30, DiscountType = "AMOUNT", InvoiceLine = { new LanlaRia.Core.Models.Invoice.InvoiceLineData { ProServiceId = "svc-callout", Description = "Call-out", Price = 30, Quantity = "1.00" } } }).Wait();
            Do(phone, "run ShowDraftCommand");
            Do(phone, "run InvoiceSelectedCommand #Invoices.1");
            Do(phone, "run SaveInvoiceCommand");
            Do(phone, "set DiscountString 5");
            Do(phone, "set DiscountString 500");
            Do(phone, "run SaveInvoiceCommand");
            Do(phone, "set DiscountString 5");
            Do(phone, "run SaveInvoiceCommand");
            Do(phone, "run CancelInvoiceCreateCommand");
            Do(phone, "back");
            var row = ((LandingViewModel)JobHost.TopViewModel).TabViewModels[3] as InvoicesViewModel;
            var holder = new MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerViewHolder(new Android.Views.View(Android.App.DeviceHooks.TopActivity), new MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext(Android.App.DeviceHooks.TopActivity)) { DataContext = row.Invoices[1] };
            new TalbeTo.Droid.CustomControls.SwipeToRemoveInvoiceHelper().OnSwiped(holder, 4);
            Do(phone, "screen");
            System.Threading.Thread.Sleep(2000);
            Do(phone, "screen");
        }

        [Fact(Skip="x")]
        public void Explore()
        {
            var phone = JobHost.NewPhone();
            Do(phone, "run GotoLandingViewModelCommand");
            Do(phone, "run ShowSignInViewModelCommand");
            Do(phone, "set Username pro@talbeto.test");
            Do(phone, "set Password Talbeto1!");
            Do(phone, "run NextButtonCommand");
            Do(phone, "run RenderViewModelsCommand");
            Do(phone, "set SelectedTabIndex 3");
            Do(phone, "run AddInvoiceCommand");
            Do(phone, "run SelectCustomerCommand");
            var picker = (InvoiceCustomerListViewModel)JobHost.TopViewModel;
            var customer = picker.Customers.Values.First().First();
            var tasks = Mvx.IoCProvider.Resolve<ITaskService>();
            var task = tasks.SaveTaskForPro(new ElsaRiaTask { Name = "Fix the tap", RelatedInfo = new TaskRelatedData { ConsumerId = customer.Data.ConsumerId } }).Result.Message;
            tasks.UpdateTaskStatus(new UpdateTaskStatusRequestData { TaskId = task.TaskId, Status = "DONE" }).Wait();
            Do(phone, "run ViewCustomerCommand #1");
            Do(phone, "run AddServiceCommand");
            Do(phone, "run AddServiceCommand #Services.1");
            Do(phone, "run AddServiceCommand");
            Do(phone, "run AddTaskCommand #Tasks.1");
            Do(phone, "run AddMaterialCommand");
            Do(phone, "set #InvoiceMaterialList.1.MaterialName Washers");
            Do(phone, "set #InvoiceMaterialList.1.MaterialPriceString 12.50");
            Do(phone, "run UpdateTotalCommand");
            Do(phone, "set DiscountString 10");
            Do(phone, "run ClickPercentDiscountCommand");
            Do(phone, "run SaveInvoiceCommand");
            Do(phone, "run InvoiceSelectedCommand #Invoices.1");
            Do(phone, "run SendInvoiceEmailCommand");
            Do(phone, "run InvoiceSelectedCommand #Invoices.1");
            Do(phone, "run PreviewPdfInvoiceCommand");
            Do(phone, "back");
            Do(phone, "run CollectPaymentCommand");
            Do(phone, "run PayWithCreditCardCommand");
            Do(phone, "press Yes");
            Do(phone, "press Collect Payment Robin Hayes");
            var view = Android.App.DeviceHooks.TopActivity;
            Do(phone, "screen");
            var data = new Android.Content.Intent().PutExtra(Com.Braintreepayments.Api.Dropin.DropInResult.ExtraDropInResult,
                new Com.Braintreepayments.Api.Dropin.DropInResult { PaymentMethodNonce = new Com.Braintreepayments.Api.Models.PaymentMethodNonce("fake-valid-nonce") });
            Android.App.DeviceHooks.DeliverResult(view, 1111, Android.App.Result.Ok, data);
            Do(phone, "screen");
            System.Threading.Thread.Sleep(3000);
            Do(phone, "screen");
            ApiServer.Store.SetPaid(true);
            Android.App.DeviceHooks.DeliverResult(view, 1111, Android.App.Result.Ok, data);
            Do(phone, "screen");
            System.Threading.Thread.Sleep(3000);
            Do(phone, "screen");
            Do(phone, "back");
            Do(phone, "set SelectedTabIndex 0");
        }
    }
}
