/*
 * Carries its sender and a ProCustomerData in Data, which any holder of the message may replace.
 */
using LanlaRia.Core.Models.User;
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshCustomerMessage : MvxMessage
    {
        public ProCustomerData Data { get; set; }

        public RefreshCustomerMessage(object sender, ProCustomerData data) : base(sender)
        {
            this.Data = data;
        }
    }
}
