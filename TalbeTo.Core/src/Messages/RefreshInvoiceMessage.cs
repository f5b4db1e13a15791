/*
 * Carries its sender and a string in the publicly settable Data property.
 */
using LanlaRia.Core.Models.Invoice;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshInvoiceMessage : MvxMessage
    {
        public string Data {get; set;}


        public RefreshInvoiceMessage(object sender, string data) : base(sender)
        {
            this.Data = data;
        }
    }
}
