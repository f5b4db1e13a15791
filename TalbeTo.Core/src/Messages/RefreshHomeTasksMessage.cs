/*
 * Carries only its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshHomeTasksMessage : MvxMessage
    {
        public RefreshHomeTasksMessage(object sender) : base(sender)
        {
        }
    }
}
