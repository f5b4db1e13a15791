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
            picker.ViewCustomerCommand.Execute(customer);
            Do(phone, "screen");
            Do(phone, "run AddServiceCommand");
            Do(phone, "run AddServiceCommand #Services.1");
            Do(phone, "run AddServiceCommand");
            Do(phone, "run AddTaskCommand #Tasks.1");
            Do(phone, "run AddMaterialCommand");
            var maintain = (InvoiceMaintainViewModel)JobHost.TopViewModel;
            maintain.InvoiceMaterialList[0].MaterialName = "Washers";
            maintain.InvoiceMaterialList[0].MaterialPriceString = "12.50";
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
            Do(phone, "run PayWithCashCommand");
            Do(phone, "press Yes");
            Do(phone, "back");
        }
    }
}
