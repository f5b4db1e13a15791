/*
 * Holds the shared behaviour of task-list screens. It keeps an observable list of tasks and moves
 * a swiped task from open to done, or from done to deleted, through the task service. It also
 * opens the edit screen for a tapped task. Subclasses supply loading, paging and totals through
 * abstract methods. A RefreshTaskListMessage clears the list and reruns the subclass's load
 * method.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Commands;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.ViewModels;
using System.Threading.Tasks;
using TalbeTo.Core.ViewModels.Tasks;
using TalbeTo.Core.Resources;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using TalbeTo.Core.Messages;
using CyveVia.Core.Messages;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Tasks;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Tasks
{
    public abstract class TaskListViewModel<TParameter> : BaseViewModel<TParameter> where TParameter : class
    {
        public readonly IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        public readonly ITaskService _taskService;
        public readonly IProfessionalService _proService;
        public readonly IMemoryCacheService _cacheService;

        public readonly IMvxMessenger _messenger;
        /// <summary>
        /// The token is kept for the view model's lifetime because MvvmCross messenger
        /// subscriptions are held weakly by default. Without the token, the refresh handler could
        /// stop firing.
        /// </summary>
        public readonly MvxSubscriptionToken _token;

        public string TabTitle => UiStrings.tasks;

        MvxObservableCollection<HkTask> _tasks;

        /*VM Constructor*/
        public TaskListViewModel(IMvxNavigationService navigationService, ITaskService taskService, IDialogService dialogService, IMemoryCacheService cacheService, IProfessionalService proService)
        {
            _navigationService = navigationService;
            _taskService = taskService;
            _proService = proService;
            _dialogService = dialogService;
            _cacheService = cacheService;

            _messenger = Mvx.Resolve<IMvxMessenger>();
            // Every RefreshTaskListMessage, from any sender, triggers a full refresh, and the
            // returned task is not awaited.
            _token = _messenger.Subscribe<RefreshTaskListMessage>((sender) => RefreshTasks());
            // The list is created here so RefreshTasks and DeleteItem can call Clear and Remove
            // without a null check.
            Tasks = new MvxObservableCollection<HkTask>();

            TaskSelectedCommand = new MvxCommand<HkTask>(TaskSelected);
            TaskDeleteOrDoneCommand = new MvxCommand<HkTask>(TaskDeleteOrDone);
        }

        public string NavBarRightText { get; set; } = "Add New";
        public IMvxCommand NavBarRightActionCommand { get; set; }
        public string Text { get; set; }

        public IMvxCommand<HkTask> TaskSelectedCommand { get; }
        public IMvxCommand<HkTask> TaskDeleteOrDoneCommand { get; }

        public void TaskDeleteOrDone(HkTask item)
        {
            // The returned task is not awaited, so the command returns at once. DeleteItem catches
            // and logs its own exceptions.
            DeleteItem(item);
        }
        public async Task DeleteItem(HkTask item)
        {
            try
            {
                //Check current status & move item accordingly
                string proId = _cacheService.Get<string>(LanlaRia.Core.Services.Interfaces.Keys.ProId);
                // An open task is marked done on the server and removed from this list, and the
                // home screen is told to reload its tasks.
                if (ViewConstants.TaskOpen.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDone);
                    // The removal runs on the main thread because the bound collection raises
                    // change notifications to the UI.
                    InvokeOnMainThread(() => { Tasks.Remove(item); });
                    this._messenger.Publish(new RefreshHomeTasksMessage(this));
                }

                // A task that is already done is marked deleted and removed from the list in the
                // same way.
                if (ViewConstants.TaskDone.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDeleted);
                    InvokeOnMainThread(() => { Tasks.Remove(item); });
                    this._messenger.Publish(new RefreshHomeTasksMessage(this));
                }

                //refresh the totals
                await GetTotals();
                return;
            }
            catch (Exception e)
            {
                // Errors from the service, the list removal or GetTotals are written to the
                // console and not rethrown.
                Console.WriteLine(e);
            }
        }

        protected abstract Task GetTotals();

        public async Task UpdateTask(string taskId, string status)
        {
            var taskStatus = new UpdateTaskStatusRequestData
            {
                TaskId = taskId,
                Status = status
            };
            var result = await _taskService.UpdateTaskStatus(taskStatus);
        }

        public MvxObservableCollection<HkTask> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                // Raising the change lets bindings pick up a replaced collection, not only changes
                // inside it.
                RaisePropertyChanged(() => Tasks);
            }
        }

        public async Task RefreshTasks()
        {
            Tasks.Clear();
            // The stored next-page id is cleared before the subclass's load method runs, so paging
            // state from the earlier load is dropped.
            Paging.PagingInfo.NextId = "";
            await GetLoadMethod();
        }
        public abstract Task LoadTasksFromServer();
        public abstract Task GetLoadMethod();
        public abstract Task LoadTasks();

        /*Navigation*/
        private void TaskSelected(HkTask selectedTask)
        {
            if (this is INavigationBarViewModel navBarViewModel && navBarViewModel.ParentViewModel != null)
            {
                IsNavigating = true;
            }
            else
            {
                IsNavigating = true;
            }

            // The selected HkTask is passed to the edit screen as its BaseHkTask parameter, and
            // the navigation task is not awaited.
            _navigationService.Navigate<TaskEditViewModel, BaseHkTask>(selectedTask);
        }

        public static string Tag => "task";

        public MvxNotifyTask RefreshNotifier { get; private set; }
        /// <summary>
        /// Stores the task, notifies bindings, and returns the same task so a caller can assign and
        /// use it in one expression.
        /// </summary>
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(() => RefreshNotifier);
            return RefreshNotifier;
        }
        public MvxNotifyTask NextPageNotifier { get; private set; }
        /// <summary>
        /// Follows the same pattern as SetRefreshNotifier, but tracks loading of the next page.
        /// </summary>
        public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
        {
            NextPageNotifier = task;
            RaisePropertyChanged(() => NextPageNotifier);
            return NextPageNotifier;
        }
    }
}
