namespace sendbirdconnect.Models
{
    /// <summary>One row of the chat list.</summary>
    public class ChannelInfo
    {
        public string ChannelUrl { get; set; }
        public string Topic { get; set; }
        public string LastMessage { get; set; }
        public string Date { get; set; }
        public string MemberCount { get; set; }
        public string UnreadMessageCount { get; set; }
    }
}
