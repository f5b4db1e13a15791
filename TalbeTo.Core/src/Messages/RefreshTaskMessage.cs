/*
 * Carries only its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshTaskMessage : MvxMessage
    {
        public RefreshTaskMessage(object sender) : base(sender)
        {
        }

    }
}
