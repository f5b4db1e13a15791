// Stand-in for the SendBird chat SDK (not served here): the messages a channel keeps.
namespace SendBird
{
    public abstract class BaseMessage
    {
        public long MessageId { get; internal set; }
        public string ChannelUrl { get; internal set; }
        /// <summary>Unix time in milliseconds.</summary>
        public long CreatedAt { get; internal set; }
        public User Sender { get; internal set; }
    }

    public class UserMessage : BaseMessage
    {
        public string Message { get; internal set; }
    }

    public class FileMessage : BaseMessage
    {
        public string Url { get; internal set; }
        public string Name { get; internal set; }
        public string Type { get; internal set; }
        public int Size { get; internal set; }
        public string Data { get; internal set; }
    }
}
