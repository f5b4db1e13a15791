/*
 * Carries its sender and a string payload, stored in the publicly settable Data property.
 */
using LanlaRia.Core.Models.Invoice;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshInvoicesListMessage: MvxMessage
    {
        public string Data { get; set; }

        public RefreshInvoicesListMessage(object sender, string data) : base(sender)
        {
            this.Data = data;
        }
    }
}
