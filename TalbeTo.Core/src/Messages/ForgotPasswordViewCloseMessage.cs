/*
 * Carries only its sender through the MvvmCross messenger; subscribers act on its type.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class ForgotPasswordViewCloseMessage : MvxMessage
    {
        public ForgotPasswordViewCloseMessage(object sender) : base(sender)
        {
        }
    }
}
