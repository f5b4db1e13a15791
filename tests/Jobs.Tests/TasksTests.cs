using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Android.App;
using CyveVia.Core.ViewModels;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Core.ViewModels.Tasks;
using Xunit;
using UiStrings = CyveVia.Core.Resources.UiStrings;

namespace Jobs.Tests
{
    /// <summary>The seed pro's tasks, on the phone.</summary>
    public class TasksTests
    {
        [Fact]
        public void ProCreatesATaskWithMediaEditsItInvoicesItAndCompletesIt()
        {
            var device = SignIn();
            var tasks = TasksTab(device);
            var name = Unique("Paint the fence");
            device.Execute("run AddTaskCommand");
            device.Execute("set TaskName " + name);
            device.Execute("set TaskDescription Two coats");
            var photo = MediaFile("photo.jpg", 3000);
            device.Execute("tap camera_image_button");
            device.Execute("pick " + photo);
            device.Execute("tap select_image_button");
            device.Execute("pick " + MediaFile("clip.mp4", 5000));
            device.Execute("run SaveTaskCommand");

            Assert.True(JobHost.WaitFor(() => tasks.Tasks.FirstOrDefault()?.Name == name));
            var home = (HomeViewModel)((LandingViewModel)JobHost.TopViewModel).TabViewModels[0];
            Assert.True(JobHost.WaitFor(() => home.Tasks.FirstOrDefault()?.Name == name));
            Assert.Equal(new[] { "image/jpeg", "video/mp4" }, ServerTask(name).RelatedInfo.TaskMedia.Select(m => m.MediaType));
            device.Execute("run TaskSelectedCommand #Tasks.1");
            device.Execute("run OpenMediaCommand #Media.1");
            Assert.Equal(File.ReadAllBytes(photo), new HttpClient().GetByteArrayAsync(((LargeMediaViewModel)JobHost.TopViewModel).LargeImageUrl).Result);
            device.Execute("back");

            device.Execute("run EditTaskCommand");
            device.Execute("set TaskDescription Two coats, white");
            device.Execute("run SaveEditTaskCommand");
            Assert.Equal("Two coats, white", ServerTask(name).Description);
            device.Execute("run AddTaskToInvoiceCommand");
            var invoice = Assert.IsType<InvoiceMaintainViewModel>(JobHost.TopViewModel);
            Assert.Equal(name, invoice.Invoice.Invoice.InvoiceLine.Single().Description);
            device.Execute("back");

            device.Execute("run MarkAsCompleteCommand");
            Assert.Equal("DONE", ServerTask(name).Status);
            Assert.DoesNotContain(tasks.Tasks, t => t.Name == name);
            device.Execute("run CompleteCommand");
            Assert.Equal(name, tasks.Tasks.First().Name);
        }

        [Fact]
        public void NameAndDescriptionAreRequiredAndTheCreateButtonFollowsThem()
        {
            var device = SignIn();
            TasksTab(device);
            device.Execute("run AddTaskCommand");
            var create = (TaskCreateViewModel)JobHost.TopViewModel;
            device.Execute("set TaskName Gutter");
            device.Execute("set TaskDescription Clean it");
            Assert.True(create.CreateButton);

            device.Execute("set TaskName \"\"");
            var screen = device.Execute("set TaskDescription \"\"");
            Assert.False(create.CreateButton);
            Assert.Contains("Message under TaskName: " + UiStrings.task_name_empty, screen);
            Assert.Contains("Message under TaskDescription: " + UiStrings.task_description_empty, screen);
            device.Execute("set TaskName Gutter");
            device.Execute("set TaskDescription Clean it");
            Assert.True(create.CreateButton);
        }

        [Fact]
        public void TheListComesTenAPageAndASwipedTaskComesBackOnUndoOrIsSetDoneOnTheServer()
        {
            var device = SignIn();
            var first = Enumerable.Range(0, 11).Select(i => AddTask(Unique("Swipe me"))).ToList().Last();
            var tasks = TasksTab(device);
            device.Execute("run ToDoCommand");
            Assert.Equal(10, tasks.Tasks.Count);
            tasks.Paging.FetchNextPageCommand.Execute(null);
            Assert.True(JobHost.WaitFor(() => tasks.Tasks.Count > 10));
            Assert.Equal(tasks.Tasks.Count, tasks.Tasks.Select(t => t.Task.TaskId).Distinct().Count());
            var row = tasks.Tasks.First();
            Assert.Equal(first.TaskId, row.Task.TaskId);

            Assert.Contains("Snackbar: Task set to done  buttons: [UNDO]", device.Execute("swipe #Tasks.1"));
            Assert.DoesNotContain(row, tasks.Tasks);
            device.Execute("press UNDO");
            Assert.Same(row, tasks.Tasks.First());
            Assert.Equal("OPEN", ServerTask(first.Name).Status);

            device.Execute("swipe #Tasks.1");
            device.Execute("run CompleteCommand");
            Assert.True(JobHost.WaitFor(() => ServerTask(first.Name).Status == "DONE"));
        }

        [Fact]
        public void ACustomersTaskGoesOnTheirDraftInvoiceAndATaskWithoutCustomerHasNoneToShow()
        {
            var device = SignIn();
            var customer = Mvx.IoCProvider.Resolve<ICustomerService>().SaveProCustomer(new ProCustomerData
            {
                ProId = ProId, FirstName = "Dana", LastName = "Lee", Email = Unique("dana") + "@mail.test", Address = new AddressData(),
            }).Result.Message.Customers;
            var draft = new ElsaRiaInvoice { ProId = ProId, ConsumerId = customer.ConsumerId };
            draft.InvoiceLine.Add(new InvoiceLineData { Description = "Call-out", Quantity = "1", Price = 40 });
            Mvx.IoCProvider.Resolve<IInvoiceService>().SaveInvoice(draft).Wait();
            var task = AddTask(Unique("Fix the tap"), customer.ConsumerId);
            AddTask(Unique("Own errand"));
            var tasks = TasksTab(device);
            device.Execute("run ToDoCommand");

            device.Execute("run TaskSelectedCommand #Tasks.1");
            device.Execute("run ViewCustomerCommand");
            Assert.Equal(TalbeTo.Core.Resources.UiStrings.could_not_load_customer, ((AlertDialog)DeviceHooks.OpenDialogs.Single()).Message);
            device.Execute("press OK");
            device.Execute("back");

            device.Execute("run TaskSelectedCommand #Tasks.2");
            var edit = (TaskEditViewModel)JobHost.TopViewModel;
            Assert.True(JobHost.WaitFor(() => edit.HasDraftInvoices));
            device.Execute("run AddTaskToExistingInvoiceCommand");
            Assert.True(JobHost.WaitFor(() => ((CustomerInvoicesViewModel)JobHost.TopViewModel).Invoices.Count == 1));
            device.Execute("run InvoiceSelectedCommand #Invoices.1");
            var invoice = (InvoiceMaintainViewModel)JobHost.TopViewModel;
            Assert.Equal(new[] { "Call-out", task.Name }, invoice.Invoice.Invoice.InvoiceLine.Select(l => l.Description));
        }

        internal static Device.Device SignIn()
        {
            var device = JobHost.SignIn("pro@talbeto.test");
            Assert.True(JobHost.WaitFor(() => JobHost.TopViewModel is LandingViewModel));
            return device;
        }

        internal static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

        private static string ProId => Mvx.IoCProvider.Resolve<IMemoryCacheService>().Get<string>(Keys.ProId);

        private static TasksViewModel TasksTab(Device.Device device)
        {
            var landing = (LandingViewModel)JobHost.TopViewModel;
            device.Execute("set SelectedTabIndex 2");
            return (TasksViewModel)landing.TabViewModels[2];
        }

        private static ElsaRiaTask AddTask(string name, string consumerId = null) =>
            Mvx.IoCProvider.Resolve<ITaskService>().SaveTaskForPro(new ElsaRiaTask
            {
                ProId = ProId, Name = name, Description = "-", RelatedInfo = new TaskRelatedData { ConsumerId = consumerId },
            }).Result.Message;

        private static ElsaRiaTask ServerTask(string name) =>
            Mvx.IoCProvider.Resolve<ITaskService>().GetTasksForStatus(new GetTasksForStatusRequestData
            {
                ProId = ProId, PagingInfo = new PagingInfo { FetchSize = 0, NextId = "" },
            }).Result.Message.Tasks.Single(t => t.Name == name);

        private static string MediaFile(string fileName, int size)
        {
            var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, fileName);
            File.WriteAllBytes(path, Enumerable.Range(0, size).Select(i => (byte)i).ToArray());
            return path;
        }
    }
}
