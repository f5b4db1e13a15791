/*
 * Drives a two-tab task list, To Do and Completed, for the professional whose id is read from the
 * memory cache. Choosing a tab sets the status filter, refreshes the list through the base class,
 * and then switches the tab flags, borders and heading the view binds to. Each load first fetches
 * the open and done totals, then pulls one page of tasks for the current status. Each task is
 * wrapped in an HkTask carrying commands that point back at this view model's delete, remove, undo
 * and server-update methods. A generation counter keeps any load except the newest from writing
 * into the shared Tasks collection.
 */
namespace TalbeTo.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using LanlaRia.Core.Models;
    using LanlaRia.Core.Models.Professional;
    using LanlaRia.Core.Models.Tasks;
    using LanlaRia.Core.Services.Interfaces;
    using TalbeTo.Core.Constants;
    using TalbeTo.Core.Messages;
    using TalbeTo.Core.Resources;
    using TalbeTo.Core.ViewModels.Base;
    using TalbeTo.Core.ViewModels.Interfaces;
    using TalbeTo.Core.ViewModels.Tasks;
    using CyveVia.Core.Constants;
    using CyveVia.Core.Utils;
    using CyveVia.Core.ViewModels;
    using CyveVia.Core.ViewModels.Base;
    using MvvmCross.Commands;
    using MvvmCross.Navigation;
    using MvvmCross.ViewModels;
    using ViewConstants = TalbeTo.Core.Constants.ViewConstants;

    public class TasksViewModel : TaskListViewModel<object>, Pager, INavigationBarViewModel, IUndoActionInterface<HkTask>
    {
        private string _status;
        private string _listHeading = UiStrings.to_do_tasks;
        private string _toDoCount = "0";
        private string _completeCount = "0";
        private bool _isToDo = true;
        private bool _isComplete;
        private string _toDobottomBorder = UiStrings.button_bottom_border;
        private string _filterIcon = UiStrings.filter_default_icon;
        private string _completeBottomBorder = "";
        private IMvxCommand _toDoCommand;
        private IMvxCommand _completeCommand;
        /// <summary>
        /// Position of the most recently removed task. There is only one slot, so a second
        /// RemoveItem before an undo overwrites the first position.
        /// </summary>
        private int IndexOfItem;
        /// <summary>
        /// Counts load requests. Each LoadTasksFromServer call takes the next number and keeps its
        /// results only if no newer call has started since.
        /// </summary>
        private int _loadGeneration;

        public TasksViewModel(
            IMvxNavigationService navigationService,
            ITaskService taskService,
            IDialogService dialogService,
            IMemoryCacheService cacheService,
            IProfessionalService proService,
            IUserService userService)
            : base(navigationService, taskService, dialogService, cacheService, proService)
        {
            // Starts on open tasks, matching the To Do defaults of _isToDo, the heading and the
            // bottom borders.
            _status = ViewConstants.TaskOpen;
            Tasks = new MvxObservableCollection<HkTask>();

            AddTaskCommand = new MvxAsyncCommand(AddTask);

            // Only on iOS does the navigation bar get an add button. Elsewhere NavBarRightText
            // stays null and NavBarRightActionCommand stays unset, leaving AddTaskCommand as the
            // route to AddTask.
            if (SharedAppSettings.Platform == CyveVia.Core.Constants.ViewConstants.IOS)
            {
                NavBarRightText = UiStrings.add_new;
                NavBarRightActionCommand = new MvxAsyncCommand(AddTask);
            }

            EnablePaging(this, 10);
            EnableChat(userService);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
          
            // Set on every appearance, so the chat button is clickable again whenever this screen
            // comes back into view.
            ChatHelper.CanClickChatButton = true;
        }

        /// <summary>
        /// The parameter is ignored; the starting state comes from Initialize instead.
        /// </summary>
        public override void Prepare(object parameter)
        {
            //don't need
        }

        public override Task GetLoadMethod()
        {
            return LoadTasks();
        }

        /// <summary>
        /// Totals finish before the list request starts, so the tab counts are read before the page
        /// arrives.
        /// </summary>
        public override async Task LoadTasks()
        {
            await GetTotals();
            await LoadTasksFromServer();
        }

        public override async Task LoadTasksFromServer()
        {
            string proId = _cacheService.Get<string>(Keys.ProId);
            // The generation is taken before the await. Example: a To Do load takes 4, then the
            // user taps Completed and that load takes 5. When 4 returns it sees 5 and exits
            // without touching Tasks.
            var generation = ++_loadGeneration;
            DefaultResponseData<GetTasksResponseData> taskData = await _taskService.GetTasksForStatus(
                           new GetTasksForStatusRequestData
                           {
                               ProId = proId,
                               Status = _status,
                               PagingInfo = Paging.PagingInfo
                           });

            // A later load (tab switch, refresh) replaces this one, so these results are dropped
            // instead of being appended to the new tab's list.
            if (generation != _loadGeneration)
            {
                return;
            }

            var responseData = taskData;
            // One instance of each command is shared by every task built from this page.
            var deleteCommand = new MvxAsyncCommand<HkTask>(DeleteItem);
            var removeCommand = new MvxAsyncCommand<HkTask>(RemoveItem);
            var undoRemoveCommand = new MvxAsyncCommand<HkTask>(UndoRemoveItem);
            var updateServerCommand = new MvxAsyncCommand<HkTask>(UpdateServer);
            
            var tasks = new List<HkTask>();
            foreach (ElsaRiaTask taskResponse in responseData.Message.Tasks)
            {
                tasks.Add(new HkTask(taskResponse, deleteCommand, removeCommand, undoRemoveCommand, updateServerCommand));
            }

            // Hands the bound collection, the new items and the server's NextId to the paging
            // helper, which places the page into Tasks.
            Paging.UpdateViewItems(Tasks, tasks, responseData.Message.NextId);
        }

        protected override async Task GetTotals()
        {
            string proId = _cacheService.Get<string>(Keys.ProId);
            DefaultResponseData<ProTotalsData> countTotal = await _proService.GetTotals(proId);

            // Counts arrive as numbers and are stored as strings because the bound properties are
            // strings.
            ToDoCount = countTotal.Message.TaskOpenCount.ToString();
            CompleteCount = countTotal.Message.TaskDoneCount.ToString();
        }

        /// <summary>
        /// Opens the edit screen for a task after marking the landing parent as navigating.
        /// ParentViewModel must be a LandingViewModel for the cast to yield a usable object.
        /// </summary>
        private void TaskSelected(HkTask selectedTask)
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            _navigationService.Navigate<TaskEditViewModel, BaseHkTask>(selectedTask);
        }

        /// <summary>
        /// Opens the create screen with a new HkTask built only from the cached pro id.
        /// </summary>
        private async Task AddTask()
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            _navigationService.Navigate<TaskCreateViewModel, BaseHkTask>(
                new HkTask(_cacheService.Get<string>(Keys.ProId)));
        }

        /// <summary>
        /// Opening the screen always lands on the To Do tab.
        /// </summary>
        public override Task Initialize()
        {
            return ToDoRequest();
        }

        public static string Tag => "task";
        public string TabTitle => UiStrings.tasks;
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public IMvxViewModel ParentViewModel { get; set; }
        public string StringToDo => UiStrings.to_do;
        public string StringCompleted => UiStrings.completed;
        public string NavBarRightText { get; set; } = null;

        public MvxNotifyTask RefreshNotifier { get;  private set; }
        public MvxNotifyTask NextPageNotifier { get; private set; }

        /// <summary>
        /// Stores the task and raises its change notification so a bound view sees the running
        /// refresh, then returns the same task to the caller.
        /// </summary>
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(()=> RefreshNotifier);
            return RefreshNotifier;
        }

        public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
        {
            NextPageNotifier = task;
            RaisePropertyChanged(()=> NextPageNotifier);
            return NextPageNotifier;
        }
        public string Text { get; set; }
        /// <summary>
        /// No image or badge is shown on the tab. Text is a plain auto-property that raises no
        /// change notification.
        /// </summary>
        public string ImageFileName => null;
        public string BadgeCounter => null;
        public IMvxCommand AddTaskCommand { get; }

        /// <summary>
        /// Each of these properties raises a change notification on every set, even when the value
        /// is unchanged.
        /// </summary>
        public string ListHeading
        {
            get { return _listHeading; }
            set
            {
                _listHeading = value;
                RaisePropertyChanged(() => ListHeading);
            }
        }
        
        public string ToDoCount
        {
            get { return _toDoCount; }
            set
            {
                _toDoCount = value;
                RaisePropertyChanged(() => ToDoCount);
            }
        }

        public string CompleteCount
        {
            get { return _completeCount; }
            set
            {
                _completeCount = value;
                RaisePropertyChanged(() => CompleteCount);
            }
        }

        public bool IsToDo
        {
            get { return _isToDo; }
            set
            {
                _isToDo = value;
                RaisePropertyChanged(() => IsToDo);
            }
        }

        public bool IsComplete
        {
            get { return _isComplete; }
            set
            {
                _isComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        public string ToDoBottomBorder
        {
            get { return _toDobottomBorder; }
            set
            {
                _toDobottomBorder = value;
                RaisePropertyChanged(() => ToDoBottomBorder);
            }
        }

        public string FilterIcon
        {
            get { return _filterIcon; }
            set
            {
                _filterIcon = value;
                RaisePropertyChanged(() => FilterIcon);
            }
        }

        public string CompleteBottomBorder
        {
            get { return _completeBottomBorder; }
            set
            {
                _completeBottomBorder = value;
                RaisePropertyChanged(() => CompleteBottomBorder);
            }
        }

        /// <summary>
        /// Created on first read and cached in the backing field, so every later read returns the
        /// same command.
        /// </summary>
        public virtual IMvxCommand ToDoCommand => _toDoCommand = _toDoCommand ?? new MvxAsyncCommand(ToDoRequest);

        public virtual IMvxCommand CompleteCommand => _completeCommand = _completeCommand ?? new MvxAsyncCommand(CompleteRequest);

        /// <summary>
        /// Runs the base deletion and then re-reads the totals so the tab counts follow the change.
        /// </summary>
        public async Task DeleteItem(HkTask item)
        {
            base.DeleteItem(item);
            await GetTotals();
        }

        /// <summary>
        /// Records the position before removing, so UndoRemoveItem can put the task back in place.
        /// The removal runs on the main thread because Tasks is bound to the view.
        /// </summary>
        public async Task RemoveItem(HkTask item)
        {
            IndexOfItem = Tasks.IndexOf(item);
            InvokeOnMainThread(() => Tasks.Remove(item), true);
        }

        /// <summary>
        /// Example: a task removed at index 3 of 6 goes back to index 3. If the list is down to 2
        /// items, it goes to index 2, the end.
        /// </summary>
        public async Task UndoRemoveItem(HkTask item)
        {
            // Reinserts at the index saved by the last RemoveItem call, or at the end if the list has since shrunk.
            InvokeOnMainThread(() => Tasks.Insert(Math.Min(IndexOfItem, Tasks.Count), item), true);
            // Raised for the whole collection after the insert is handed to the main thread.
            RaisePropertyChanged(() => Tasks);
        }

        /// <summary>
        /// Advances a task one step: open becomes done and done becomes deleted, each change
        /// publishing RefreshHomeTasksMessage. Read-only tasks skip both steps, but the totals are
        /// still refreshed.
        /// </summary>
        public async Task UpdateServer(HkTask item)
        {
            string proId = _cacheService.Get<string>(Keys.ProId);

            if (!item.ReadOnly)
            {
                if (ViewConstants.TaskOpen.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDone);
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                }
                 
                // This check reads item.Task.Status again, after any update made by the first
                // check.
                if (ViewConstants.TaskDone.Equals(item.Task.Status))
                {
                    await UpdateTask(item.Task.TaskId, ViewConstants.TaskDeleted);
                    _messenger.Publish(new RefreshHomeTasksMessage(this));
                }
            }

            await GetTotals();
        }
        
        /// <summary>
        /// The status is set before RefreshTasks so the reload asks for open tasks. The flags,
        /// borders and heading change only after the refresh completes.
        /// </summary>
        private async Task ToDoRequest()
        {
            _status = ViewConstants.TaskOpen;
            await RefreshTasks();
            IsToDo = true;
            IsComplete = false;
            ToDoBottomBorder = UiStrings.button_bottom_border;
            CompleteBottomBorder = "";
            ListHeading = UiStrings.to_do_tasks;
        }

        private async Task CompleteRequest()
        {
            _status = ViewConstants.TaskDone;
            await RefreshTasks();
            IsComplete = true;
            IsToDo = false;
            CompleteBottomBorder = UiStrings.button_bottom_border;
            ToDoBottomBorder = "";
            ListHeading = UiStrings.completed_tasks;
        }
    }
}
