/*
 * Shows a paged list of tasks for one customer, opened with that customer's ProCustomerData.
 * Prepare stores the customer, puts the full name in the heading and starts the first load. Every
 * later load also goes through LoadTasksFromServer, which asks the task service for that
 * customer's tasks using the current PagingInfo and hands them to Paging with the response's
 * NextId. Closing publishes RefreshCustomerMessage with the same customer before the view closes.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Customers
{
    public class CustomerTasksViewModel : TaskListViewModel<ProCustomerData>, INavigationBarViewModel, Pager
    {
        /// <summary>
        /// Set in Prepare. LoadTasksFromServer and the close command both read it, so neither may
        /// run before Prepare.
        /// </summary>
        private ProCustomerData customerData;
        public IMvxCommand CloseViewCommand { get; set; }
        
        public string ImageFileName => "quote_icon_pink";
        public bool ShowNavBarRightActionImage => false;
        public string BadgeCounter { get => ""; }
        public bool ShowBadge { get => false; }
        
        private string _customerTasksHeading = string.Empty;
        public string CustomerTasksHeading
        {
            get => _customerTasksHeading;
            set
            {
                _customerTasksHeading = value;
                RaisePropertyChanged(() => CustomerTasksHeading);
            }
        }

        private string _listHeading = Resources.UiStrings.tasks.ToUpper();

        public string ListHeading
        {
            get => _listHeading;
            set
            {
                _listHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }

        public CustomerTasksViewModel(
            IMvxNavigationService navigationService,
            ITaskService taskService,
            IDialogService dialogService,
            IMemoryCacheService cacheService,
            IProfessionalService proService,
            IUserService userService) :
            base(navigationService, taskService, dialogService, cacheService, proService)
        {
            EnablePaging(this);
            
            // The close task is not awaited, so the command returns as soon as the message is
            // published and the close is started.
            CloseViewCommand = new MvxCommand(() =>
            {
                _messenger.Publish(new RefreshCustomerMessage(sender: this, customerData));
                _navigationService.Close(this);
            });

            // userService is used only here, to enable chat.
            EnableChat(userService);
        }
        
        public override void Prepare(ProCustomerData parameter)
        {
            customerData = parameter;
            CustomerTasksHeading = customerData.FirstName + " " + customerData.LastName;
            // Prepare is synchronous, so the first load is started without awaiting it.
            LoadTasksFromServer();
        }

        public IMvxViewModel ParentViewModel { get; set; }
        IMvxAsyncCommand INavigationBarViewModel.NavBarRightActionCommand { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
       
        public override Task GetLoadMethod()
        {
            return LoadTasks();
        }
        
        public override async Task LoadTasks()
        {
            await LoadTasksFromServer();
        }

        /// <summary>
        /// There is no try/catch here, so a failed fetch or a null Message goes to the caller. Each
        /// task gets the shared delete command, and the remaining HkTask arguments are passed as
        /// null.
        /// </summary>
        public override async Task LoadTasksFromServer()
        {
            var proId = _cacheService.Get<string>(Keys.ProId);
            var results = await _taskService.GetAllTasksForCustomer(new GetTasksForCustomerRequestData
                { ProId = proId, ConsumerId = customerData.ConsumerId, PagingInfo = Paging.PagingInfo });
            var deleteCommand = new MvxAsyncCommand<HkTask>(DeleteItem);
            var taskList = new System.Collections.Generic.List<HkTask>();
            foreach (var result in results.Message.Tasks)
            {
                taskList.Add(new HkTask(result, deleteCommand, null, null, null));
            }
            Paging.UpdateViewItems(Tasks, taskList, results.Message.NextId);
        }
        
        protected override Task GetTotals()
        {
            throw new System.NotImplementedException();
        }
    }
}
