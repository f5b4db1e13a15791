using System.Linq;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Services;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>The seed pro's services catalogue, on the phone.</summary>
    public class ServicesTests
    {
        [Fact]
        public void ProListsSearchesAddsEditsAndDeletesServices()
        {
            var device = TasksTests.SignIn();
            device.Execute("run ShowListOfServicesPricingViewModelCommand");
            var list = (ServiceListViewModel)JobHost.TopViewModel;
            Assert.Contains(list.Services, s => s.Description == "Fix a leaking tap" && s.IsProServiceVisibility);
            Assert.Contains(list.Services, s => s.Description == "Call-out fee" && !s.IsProServiceVisibility);
            device.Execute("set SearchQuery DRAIN");
            Assert.All(list.Services, s => Assert.Contains("drain", s.Description.ToLower()));

            var name = TasksTests.Unique("Boiler service");
            device.Execute("run NavBarRightActionCommand");
            device.Execute("set TaskName " + name);
            device.Execute("set TaskDescription Annual check");
            device.Execute("set UnitPrice 120");
            device.Execute("run SaveServiceCommand");
            Assert.Equal(new[] { name }, list.Services.Select(s => s.Description));
            Assert.Equal(120m, ServerService(name).Price);

            device.Execute("run ViewServiceCommand #Services.1");
            device.Execute("run SaveServiceCommand");
            device.Execute("set UnitPrice 130");
            device.Execute("run SaveServiceCommand");
            Assert.Equal(130m, ServerService(name).Price);
            device.Execute("run DeleteServiceCommand");
            Assert.Same(list, JobHost.TopViewModel);
            Assert.Null(ServerService(name));
            Assert.True(JobHost.WaitFor(() => list.Services.Count == 0));
        }

        [Fact]
        public void NameAndDescriptionAreRequired()
        {
            var device = TasksTests.SignIn();
            device.Execute("run ShowListOfServicesPricingViewModelCommand");
            device.Execute("run NavBarRightActionCommand");
            var service = (ServiceMaintainViewModel)JobHost.TopViewModel;
            device.Execute("set TaskName Gas check");
            device.Execute("set TaskDescription Yearly");
            Assert.True(service.SaveButton);

            device.Execute("set TaskName \"\"");
            device.Execute("set TaskDescription \"\"");
            Assert.Equal((false, UiStrings.service_name_empty, UiStrings.service_description_empty),
                (service.SaveButton, service.Helper.Errors["TaskName"], service.Helper.Errors["TaskDescription"]));
        }

        [Fact]
        public void AServiceGoesOnTheInvoiceFromItsListAndFromItsOwnScreen()
        {
            var device = TasksTests.SignIn();
            device.Execute("set SelectedTabIndex 1");
            device.Execute("set SearchQuery Brooks");
            device.Execute("run ViewCustomerCommand #Customers.1");
            device.Execute("run AddCustomerToInvoiceCommand");
            var invoice = (InvoiceMaintainViewModel)JobHost.TopViewModel;

            device.Execute("run AddServiceCommand");
            device.Execute("run AddServiceCommand #Services." + ServiceNumber("Fix a leaking tap"));
            Assert.Same(invoice, JobHost.TopViewModel);
            device.Execute("run AddServiceCommand");
            device.Execute("run ViewServiceCommand #Services." + ServiceNumber("Call-out fee"));
            device.Execute("tap cancel_material_service");
            Assert.Same(invoice, JobHost.TopViewModel);
            Assert.Equal(new[] { ("Fix a leaking tap", 65m), ("Call-out fee", 0m) },
                invoice.Invoice.Invoice.InvoiceLine.Select(l => (l.Description, l.Price)));
        }

        private static string ProId => Mvx.IoCProvider.Resolve<IMemoryCacheService>().Get<string>(Keys.ProId);

        private static int ServiceNumber(string description) =>
            ((InvoiceAddServiceViewModel)JobHost.TopViewModel).Services.ToList().FindIndex(s => s.Description == description) + 1;

        private static ProService ServerService(string description) =>
            Mvx.IoCProvider.Resolve<IInvoiceService>().GetProServicesWithPrecannedServices(ProId).Result.Message
                .SingleOrDefault(s => s.Description == description);
    }
}
