/*
 * Creates a new task from a task object passed in through Prepare. The save command copies the
 * entered name and description onto that object and sends it to the task service. On success the
 * view closes and two refresh messages go out. On failure the create button is re-enabled and an
 * error alert is shown.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using CyveVia.Core.Constants;
using CyveVia.Core.Messages;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.ViewModels.Tasks
{
    public class TaskCreateViewModel : TaskMaintainViewModel<BaseHkTask>
    {
        public override void Prepare(BaseHkTask parameter)
        {
            // Keeps the passed task; SaveTask writes into it, so Prepare must run first.
            _task = parameter;
        }

        public IMvxCommand CloseCommand { get; private set; }

        public TaskCreateViewModel(IMvxMessenger messenger, IMvxNavigationService navigationService, IDialogService dialogService, ITaskService taskService, IInvoiceService invoiceService, IMemoryCacheService cacheService, IUploadService uploadService)
            : base(messenger, navigationService, dialogService, taskService, invoiceService, cacheService, uploadService)
        {
            CloseCommand = new MvxAsyncCommand(async () => await _navigationService.Close(this));
        }

        public IMvxCommand SaveTaskCommand
        {
            get { return new MvxCommand(SaveTask); }
        }

        protected void SaveTask()
        {
            _task.Task.Name = TaskName;
            _task.Task.Description = TaskDescription;

            DoTaskSave();
        }

        private async Task DoTaskSave()
        {
            // Disables and greys the create button while the save runs; the catch block restores
            // both.
            CreateButton = false;
            CreateButtonColor = ViewConstants.ColorCarnationDisabled;

            try
            {
                var result = await _taskService.SaveTaskForPro(_task.Task);

                // The refresh messages are published only after the task service call returned
                // without throwing.
                await _navigationService.Close(this);
                _messenger.Publish(new RefreshTaskListMessage(this));
                _messenger.Publish(new RefreshHomeTasksMessage(this));
            }
            catch (Exception ex)
            {
                CreateButton = true;
                CreateButtonColor = ViewConstants.ColorCarnation;
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
                // The alert is posted to the main thread because it shows UI.
                InvokeOnMainThread(() => ShowTaskSaveFailedAlert(errorResponse.GetFormattedString()));
            }
        }
    }
}
