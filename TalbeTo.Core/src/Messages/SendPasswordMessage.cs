/*
 * Carries its sender and an email string. The private setter leaves the constructor as the only
 * writer after creation.
 */
using MvvmCross.Plugin.Messenger;

namespace TalbeTo.Core.Messages
{
    public class SendPasswordMessage : MvxMessage
    {
        public SendPasswordMessage(object sender, string email) : base(sender)
        {
            this.Email = email;
        }

        public string Email { get; private set; } = null;
    }
}
