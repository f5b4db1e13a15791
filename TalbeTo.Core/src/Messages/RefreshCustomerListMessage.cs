/*
 * Carries only its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshCustomerListMessage : MvxMessage
    {
        public RefreshCustomerListMessage(object sender) : base(sender)
        {
        }
    }
}
