/*
 * Carries only its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class UpdateProfileMessage : MvxMessage
    {
        public UpdateProfileMessage(object sender) : base(sender)
        {
        }
    }
}
