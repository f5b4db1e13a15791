/*
 * Carries nothing but its sender, so subscribers react to the message type alone.
 */
using CyveVia.Core.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace CyveVia.Core.Messages
{
    public class RefreshQuoteReceivedMessage : MvxMessage
    {
        public RefreshQuoteReceivedMessage(object sender) : base(sender)
        {
        }
    }
}
