/*
 * Wraps a task model for list display and derives avatar URLs, a formatted request date, and chat,
 * delete and complete flags from the task's type, status and assignment and from whether the pro
 * app is running. Each permission flag is computed by CanPerform on every read and never cached,
 * so it follows later changes to the task. Subclasses supply ReadOnly.
 */
using FFImageLoading.Work;
using LanlaRia.Core.Models.Tasks;
using CyveVia.Core.Interfaces;
using CyveVia.Core.Utils;
using MvvmCross;
using System.Collections.Generic;
using static CyveVia.Core.Constants.ViewConstants;
using static CyveVia.Core.Resources.UiStrings;

namespace CyveVia.Core.ViewModels
{
    /// <summary>
    /// Wraps a ElsaRiaTask for display and decides which actions the current app role may take on
    /// it.
    /// </summary>
    public abstract class BaseHkTask : ISwipeButton
    {
        private static string defaultAvatar = "res:user_avatar_default.png";
        private static string proTask = "PRO_TASK";
        public ElsaRiaTask Task { get; set; }
        public string AvatarUrl { get; set; }
        public string ErrorUrl { get; set; }
        public string LoadingUrl { get; set; }
        public List<ITransformation> CircleTransform { get; set; }
        public string Name
        {
            get => Task.Name;
            set => Task.Name = value;
        }
        public string RequestedOnDate
        {
            get
            {
                // Created must have a value, or this throws. Example: a task created on 5 March,
                // in an English culture, gives the requested_on text followed by "Mar 5".
                string day = Task.Created.Value.Day.ToString();
                string month = Task.Created.Value.ToString("MMM");
                return $"{requested_on} {month} {day}";
            }
        }
        public string Description
        {
            get => Task.Description;
            set => Task.Description = value;
        }
        public abstract bool ReadOnly { get; }
        public bool CanChat => CanPerform(Action.Chat);
        public bool CanDelete => CanPerform(Action.Delete);
        public bool CanComplete => CanPerform(Action.Done);
        /// <summary>
        /// In the pro app the other party is the consumer from the related info; otherwise it is
        /// the assigned user.
        /// </summary>
        public string UserId => SharedAppSettings.IsProApp ? Task.RelatedInfo.ConsumerUserId : Task.AssignedUserId;
        public BaseHkTask() { }
        public BaseHkTask(ElsaRiaTask elsaRiaTask, string avatarName, TaskRelatedData relatedInfo)
        {
            Task = elsaRiaTask;
            CircleTransform = new List<ITransformation> { new FFImageLoading.Transformations.CircleTransformation() };
            // A blank avatar name gives the bundled default image; otherwise the name is appended
            // to GeneratedAvatar.
            ErrorUrl = string.IsNullOrWhiteSpace(avatarName) ? defaultAvatar : LanlaRia.Core.Constants.ViewConstants.GeneratedAvatar + avatarName;
            // If the owner avatar URL in the related info is blank, the error URL is used as the
            // avatar as well; otherwise the task's owner avatar URL is used.
            AvatarUrl = string.IsNullOrWhiteSpace(relatedInfo.OwnerAvatarMedia.Url) ? ErrorUrl : elsaRiaTask.RelatedInfo.OwnerAvatarMedia.Url;
            LoadingUrl = defaultAvatar;
        }
        private bool CanPerform(Action action)
        {
            bool isPro = SharedAppSettings.IsProApp;
            // A task counts as a user task only when its type equals PRO_TASK, and a null TaskType
            // simply does not match.
            bool isUserTask = proTask.Equals(Task.TaskType);
            switch (action)
            {
                case Action.Chat:
                    // In the pro app, chat is allowed on any task whose type is not PRO_TASK. In
                    // the consumer app, chat is allowed once a pro is assigned in the related
                    // info.
                    if ((isPro && !isUserTask) || (!isPro && !string.IsNullOrEmpty(Task.RelatedInfo.AssignedUserProId)))
                    {
                        return true;
                    }
                    break;
                case Action.Delete:
                    // Both apps require the TaskDone status. The pro app also needs the PRO_TASK
                    // type, and the consumer app needs an assigned user.
                    if ((isPro && isUserTask && TaskDone.Equals(Task.Status)) || (!isPro && !string.IsNullOrEmpty(Task.AssignedUserId) && TaskDone.Equals(Task.Status)))
                    {
                        return true;
                    }
                    break;
                case Action.Done:
                    // The consumer app may complete a task that is not yet done, has a non-empty
                    // type and is not PRO_TASK. The pro app may complete only open tasks.
                    if ((!isPro && !isUserTask && !TaskDone.Equals(Task.Status) && !string.IsNullOrEmpty(Task.TaskType)) || (isPro && TaskOpen.Equals(Task.Status)))
                    {
                        return true;
                    }
                    break;
            }
            // Any action whose condition fails is refused.
            return false;
        }
        private enum Action
        {
            Chat,
            Done,
            Delete
        }
    }
}
