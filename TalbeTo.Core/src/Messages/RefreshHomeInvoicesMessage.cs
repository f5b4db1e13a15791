/*
 * Carries only its sender; subscribers act on its type.
 */
using MvvmCross.Plugin.Messenger;
namespace TalbeTo.Core.Messages
{
    public class RefreshHomeInvoicesMessage : MvxMessage
    {
        public RefreshHomeInvoicesMessage(object sender) : base(sender)
        {
        }
    }
}
