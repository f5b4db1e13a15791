/*
 * Wraps a task model for display in a list, deriving read-only state, a badge name and a snack
 * message from the task's type, id and status. Delete, RemoveItem, UndoRemoveItem and UpdateServer
 * each forward this wrapper to a command supplied through the constructor. Which constructor is
 * used decides whether those commands exist at all.
 */
using System.Collections.Generic;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Models.Tasks;
using TalbeTo.Core.ViewModels.Interfaces;
using CyveVia.Core.ViewModels;
using MvvmCross.Commands;


namespace TalbeTo.Core.ViewModels.Tasks
{
    public class HkTask : BaseHkTask, IUndoActionModelInterface
    {
        private static string proTask = "PRO_TASK";

        /// <summary>
        /// Reads the status at the moment of the call, so an open task yields "Task set to done"
        /// and any other status yields "Task deleted".
        /// </summary>
        public string SnackMessage { get => TalbeTo.Core.Constants.ViewConstants.TaskOpen.Equals(Task.Status) ? "Task set to done" : "Task deleted"; }
        public bool UpdateToServer { get; set; }

        public MvxAsyncCommand<HkTask> DeleteCommand { get; set; }
        public MvxAsyncCommand<HkTask> RemoveItemCommand { get; set; }
        public MvxAsyncCommand<HkTask> UndoRemoveItemCommand { get; set; }
        public MvxAsyncCommand<HkTask> UpdateServerCommand { get; set; }

        public override bool ReadOnly
        {
            get
            {
                // Any task type other than the pro-task value, including null, makes the task
                // read-only.
                return !proTask.Equals(Task.TaskType);
            }
        }

        public bool IsNotFromInvoiceFlow { get; set; } = true;

        /// <summary>
        /// This constructor sets no commands, so the four action methods do nothing on an instance
        /// built here.
        /// </summary>
        public HkTask(string proId)
        {
            Task = new ElsaRiaTask();
            Task.Status = TalbeTo.Core.Constants.ViewConstants.TaskOpen;
            Task.ProId = proId;
        }

        /// <summary>
        /// elsaRiaTask must not be null, because its members are read before the base constructor
        /// runs. Commands left null make the matching method a no-op.
        /// </summary>
        public HkTask(ElsaRiaTask elsaRiaTask, MvxAsyncCommand<HkTask> deleteCommand, MvxAsyncCommand<HkTask> removeItemCommand = null, MvxAsyncCommand<HkTask> undoRemoveItemCommand = null, MvxAsyncCommand<HkTask> updateServerCommand = null) : base(elsaRiaTask, elsaRiaTask.OwnerName, elsaRiaTask.RelatedInfo)
        {
            DeleteCommand = deleteCommand;
            UndoRemoveItemCommand = undoRemoveItemCommand;
            UpdateServerCommand = updateServerCommand;
            RemoveItemCommand = removeItemCommand;
            CircleTransform = new List<ITransformation>() { new CircleTransformation() };

        }

        public void Delete()
        {
            // Execute starts the asynchronous command without awaiting it, so this returns before
            // the command finishes.
            DeleteCommand?.Execute(this);
        }

        public void RemoveItem()
        {
            RemoveItemCommand?.Execute(this);
        }

        public void UndoRemoveItem()
        {
            UndoRemoveItemCommand?.Execute(this);
        }

        public void UpdateServer()
        {
            UpdateServerCommand?.Execute(this);
        }

        public string TaskBadgeString
        {
            get
            {
                // The id check comes first, so a task without an id gets an empty badge whatever
                // its status.
                if (string.IsNullOrEmpty(Task.TaskId))
                {
                    return string.Empty;
                }
                else if (Task.Status == Core.Constants.ViewConstants.TaskDone)
                {
                    return "completed_badge_01";
                }
                else return "todo_badge_01";
            }
        }

        public void SetIsNotFromInvoiceFlow()
        {
            // Applies the same type test as ReadOnly but stores the result, so it must be called
            // again after TaskType changes.
            IsNotFromInvoiceFlow = !proTask.Equals(Task.TaskType);
        }
    }
}
