using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Core.ViewModels.Tasks;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Landing, home, side menu and customers: a pro made on the API stand-in signs in on the phone
    /// and works on its screens.
    /// </summary>
    public class HomeCustomersTests
    {
        [Fact]
        public void HomeShowsTheServersTotalsAndListsAndLeadsToTabsAndMenu()
        {
            var pro = Pro.SignUp();
            var alex = pro.AddCustomer("Alex", "Morgan");
            pro.AddCustomer("Jamie", "Chen");
            var tasks = Enumerable.Range(1, 4).Select(i => pro.AddTask("Task " + i, alex)).ToList();
            var line = new[] { new { description = "Fix", quantity = 1, price = 80 } };
            pro.Post("/v1/invoice/save", new { consumerId = alex, sendDate = DateTime.Now, invoiceLines = line });
            pro.Post("/v1/invoice/save", new { consumerId = alex, invoiceLines = line });
            var device = SignIn(pro);

            var landing = Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            Assert.Equal(LandingViewModel.TabViewModelTypes, landing.TabViewModels.OrderBy(t => t.Key).Select(t => t.Value.GetType()));
            var home = (HomeViewModel)landing.TabViewModels[0];
            Assert.True(JobHost.WaitFor(() => home.Invoices.Count == 2 && home.Tasks.Count == 3));
            Assert.Equal(("2", "4", "1"), (home.CustomerCount, home.TaskCount, home.InvoiceCount));
            Assert.True(home.DisplayMoreTasks);
            Assert.IsType<TaskEditViewModel>(Open(device, "TaskSelectedCommand #Tasks.1"));
            Assert.IsType<InvoiceMaintainViewModel>(Open(device, "InvoiceSelectedCommand #Invoices.1"));

            device.Execute("run TaskDeleteOrDoneCommand #Tasks.1");
            Assert.True(JobHost.WaitFor(() => home.TaskCount == "3"));
            Assert.Equal(1, tasks.Count(id => pro.Task(id)["status"].ToString() == "DONE"));
            pro.AddTask("Task 5", alex);
            device.Execute("run RefreshDashboardCommand");
            Assert.True(JobHost.WaitFor(() => home.TaskCount == "4"));

            Assert.Contains("== InvoicesViewModel", device.Execute("run OpenInvoicesCommand"));
            Assert.DoesNotContain("ShowBankingInfoViewModelCommand", device.Execute("set SelectedTabIndex 0"));
            device.Execute("run ShowMyPlanViewModelCommand");
            Assert.IsType<MyPlanViewModel>(JobHost.TopViewModel);
        }

        [Fact]
        public void CustomersAreListedAddedViewedAndEdited()
        {
            var pro = Pro.SignUp();
            var alex = pro.AddCustomer("Alex", "Morgan");
            pro.AddTask("Leak", alex);
            var device = SignIn(pro);
            var landing = (LandingViewModel)JobHost.TopViewModel;
            var customers = (CustomersViewModel)landing.TabViewModels[1];
            device.Execute("run OpenCustomersCommand");

            device.Execute("run NavBarRightActionCommand");
            FillCustomer(device, "Dana", "Lee");
            Assert.Contains("== CustomersViewModel", device.Execute("run SaveCustomerCommand"));
            Assert.Equal(new[] { "Alex Morgan", "Dana Lee" }, pro.Customers().Select(c => c["firstName"] + " " + c["lastName"]));
            Assert.True(JobHost.WaitFor(() => Names(customers).SequenceEqual(new[] { "Dana Lee" })));
            Assert.True(JobHost.WaitFor(() => ((HomeViewModel)landing.TabViewModels[0]).CustomerCount == "2"));

            device.Execute("set SearchQuery alex");
            var view = device.Execute("run ViewCustomerCommand #Customers.1");
            Assert.Contains("CustomerName = \"Alex Morgan\"", view);
            var customer = Assert.IsType<CustomerViewViewModel>(JobHost.TopViewModel);
            Assert.True(JobHost.WaitFor(() => customer.Tasks.Count == 1));

            device.Execute("run EditCustomerCommand");
            device.Execute("set CustomerLastName Ray");
            device.Execute("run SaveCustomerCommand");
            Assert.True(JobHost.WaitFor(() => customer.CustomerName == "Alex Ray" && customer.Tasks.Count == 1));
            Assert.Equal(new[] { "Ray", "Lee" }, pro.Customers().Select(c => c["lastName"].ToString()));

            Assert.IsType<CustomerTasksViewModel>(Open(device, "OpenTasksCommand"));
            Assert.IsType<CustomerInvoicesViewModel>(Open(device, "OpenInvoicesCommand"));
            Assert.IsType<InvoiceMaintainViewModel>(Open(device, "AddCustomerToInvoiceCommand"));
        }

        [Fact]
        public void ListHoldsEveryPageGroupedAtoZAndSearchNarrowsItByName()
        {
            var pro = Pro.SignUp();
            pro.AddCustomer("bob", "Stone");
            pro.AddCustomer("9", "Lives");
            pro.AddCustomer("Ann", "Bobbs");
            for (var i = 0; i < 100; i++)
            {
                pro.AddCustomer("Zed", "No" + i);
            }
            var device = SignIn(pro);
            var customers = (CustomersViewModel)((LandingViewModel)JobHost.TopViewModel).TabViewModels[1];
            device.Execute("run OpenCustomersCommand");

            Assert.True(JobHost.WaitFor(() => Names(customers).Count() == 103));
            Assert.Equal(new[] { "#", "A", "B", "Z" }, customers.Customers.Keys);
            Assert.Equal(new[] { 0, 1, 2, 3 }, customers.SectionHeaders.Values);
            device.Execute("set SearchQuery BOB");
            Assert.Equal(new[] { "Ann Bobbs", "bob Stone" }, Names(customers));
            device.Execute("set SearchQuery \"\"");
            Assert.Equal(103, Names(customers).Count());
        }

        [Fact]
        public void FormWithMissingOrBadFieldsShowsItsMessagesAndSavesNothing()
        {
            var pro = Pro.SignUp();
            var device = SignIn(pro);
            device.Execute("run OpenCustomersCommand");
            device.Execute("run NavBarRightActionCommand");
            var form = Assert.IsType<CustomerCreateEditViewModel>(JobHost.TopViewModel);

            device.Execute("set CustomerName Dana");
            device.Execute("set CustomerName \"\"");
            device.Execute("set CustomerEmail dana@");
            Assert.Equal("Customer name empty", form.Helper.Errors[nameof(form.CustomerName)]);
            Assert.Equal("Your Email is Invalid", form.Helper.Errors[nameof(form.CustomerEmail)]);
            Assert.False(form.SaveCustomerButton);

            FillCustomer(device, "Dana", "Lee", state: false);
            Assert.True(form.SaveCustomerButton);
            device.Execute("run SaveCustomerCommand");
            Assert.Equal("State empty", form.ChooseCustomerStateError);
            Assert.Same(form, JobHost.TopViewModel);
            Assert.Empty(pro.Customers());
        }

        [Fact]
        public void EachCustomerAddedInARowShowsInTheList()
        {
            var pro = Pro.SignUp();
            var device = SignIn(pro);
            var customers = (CustomersViewModel)((LandingViewModel)JobHost.TopViewModel).TabViewModels[1];
            device.Execute("run OpenCustomersCommand");

            foreach (var name in new[] { "Dana", "Eli" })
            {
                device.Execute("run NavBarRightActionCommand");
                FillCustomer(device, name, "Lee");
                device.Execute("run SaveCustomerCommand");
                Assert.True(JobHost.WaitFor(() => Names(customers).SequenceEqual(new[] { name + " Lee" })));
            }
            device.Execute("set SearchQuery \"\"");
            Assert.Equal(new[] { "Dana Lee", "Eli Lee" }, Names(customers));
        }

        [Fact]
        public void PaidPlanAddsBankingInfoAndQuotesToTheSideMenu()
        {
            var pro = Pro.SignUp("PREMIUM_MONTHLY");
            var device = SignIn(pro);

            Assert.Contains("ShowBankingInfoViewModelCommand", device.Execute("screen"));
            device.Execute("run ShowQuotesViewModelCommand");
            Assert.IsType<TalbeTo.Core.ViewModels.Quotes.QuotesViewModel>(JobHost.TopViewModel);
        }

        private static Device.Device SignIn(Pro pro)
        {
            var device = JobHost.SignIn(pro.Email, Pro.Password);
            Assert.IsType<LandingViewModel>(JobHost.TopViewModel);
            return device;
        }

        private static void FillCustomer(Device.Device device, string first, string last, bool state = true)
        {
            device.Execute("set CustomerName " + first);
            device.Execute("set CustomerLastName " + last);
            device.Execute("set CustomerStreetAddress 1 Main Street");
            device.Execute("set CustomerCity Springfield");
            device.Execute("set CustomerZip 62701");
            device.Execute($"set CustomerEmail {first.ToLowerInvariant()}.{last.ToLowerInvariant()}@example.test");
            device.Execute("set CustomerMobileNumber 5550100200");
            if (state)
            {
                device.Execute("set CustomerStateSelected #CustomerState.14");
            }
        }

        private static object Open(Device.Device device, string command)
        {
            device.Execute("run " + command);
            var shown = JobHost.TopViewModel;
            device.Execute("back");
            return shown;
        }

        private static System.Collections.Generic.IEnumerable<string> Names(CustomersViewModel list) =>
            list.Customers.SelectMany(g => g.Value).Select(c => c.Name).ToList();

        /// <summary>A pro made on the API stand-in, with the plan chosen, and its data there.</summary>
        private sealed class Pro
        {
            public const string Password = "Talbeto1!";

            public string Email { get; private set; }
            private string _token;

            public static Pro SignUp(string plan = "FREEMIUM")
            {
                var pro = new Pro { Email = $"pro-{Guid.NewGuid():N}@talbeto.test" };
                pro._token = pro.Send(HttpMethod.Put, "/v1/pro/signup", new
                {
                    firstName = "Pat", lastName = "Quinn", email = pro.Email, password = Password, businessName = "Quinn Repairs",
                    providerTypeId = "pt-plumbing", categoryId = new[] { "cat-leaks" }, primaryPhone = "5550100300",
                })["authInfo"]["token"].ToString();
                ApiServer.Store.SetPaid(plan != "FREEMIUM");
                pro.Post("/v1/pro/updateprofiletype", new { profileType = plan });
                ApiServer.Store.SetPaid(false);
                return pro;
            }

            public string AddCustomer(string first, string last) => Send(HttpMethod.Put, "/v1/pro/customer/save", new
            {
                firstName = first, lastName = last, email = $"{first}.{last}.{Guid.NewGuid():N}@example.test",
                address = new { street = "2 Oak Road", city = "Springfield", state = "IL", zip = "62701" },
            })["customers"]["consumerId"].ToString();

            public string AddTask(string name, string consumerId) =>
                Send(HttpMethod.Put, "/v1/task/media/saveProTaskWithMedia", new { name, relatedInfo = new { consumerId } })["taskId"].ToString();

            public JToken Task(string taskId) =>
                Post("/v1/pro/task/status/list", new { pagingInfo = new { fetchSize = 0 } })["tasks"].First(t => t["taskId"].ToString() == taskId);

            public JArray Customers() => (JArray)Post("/v1/pro/customers/get", new { pagingInfo = new { fetchSize = 0 } })["customers"];

            public JToken Post(string path, object body) => Send(HttpMethod.Post, path, body);

            private JToken Send(HttpMethod method, string path, object body) => JobHost.Send(_token, method, path, body);
        }
    }
}
