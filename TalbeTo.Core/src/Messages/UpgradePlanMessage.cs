/*
 * Carries only its sender; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class UpgradePlanMessage : MvxMessage
    {
        public UpgradePlanMessage(object sender) : base(sender)
        {
        }
    }
}
