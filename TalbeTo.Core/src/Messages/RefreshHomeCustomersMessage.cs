/*
 * Carries only its sender through the MvvmCross messenger, with no payload.
 */
using MvvmCross.Plugin.Messenger;
namespace TalbeTo.Core.Messages
{
    public class RefreshHomeCustomersMessage : MvxMessage
    {
        public RefreshHomeCustomersMessage(object sender) : base(sender)
        {
        }
    }
}
