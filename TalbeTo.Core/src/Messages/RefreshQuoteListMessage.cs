/*
 * Carries its sender and a string stored in the public, settable _data property.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class RefreshQuoteListMessage : MvxMessage
    {
        public string _data { get; set; }

        public RefreshQuoteListMessage(object sender, string data) : base(sender)
        {
            this._data = data;
        }
    }
}
