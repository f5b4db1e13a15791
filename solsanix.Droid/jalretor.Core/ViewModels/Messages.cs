using System;
using System.Text.RegularExpressions;
using SendBird;

namespace jalretor.Core.ViewModels.Messages
{
    /// <summary>An item of the conversation; its exact type picks the row layout.</summary>
    public abstract class ChatMessage
    {
        private static readonly Regex _urlRegex = new Regex(@"https?://\S+", RegexOptions.IgnoreCase);

        public long MessageId { get; private set; }
        public string SenderName { get; private set; }
        public string Time { get; private set; }

        /// <summary>
        /// The sender decides incoming or outgoing; a file message is a file item, a text holding
        /// a link a URL preview item, any other text a user item.
        /// </summary>
        public static ChatMessage From(BaseMessage message, string currentUserId)
        {
            var outgoing = message.Sender?.UserId == currentUserId;
            ChatMessage item;
            if (message is FileMessage file)
            {
                item = outgoing ? new OutgoingFileMessage() : new IncomingFileMessage();
                ((FileMessageBase)item).Fill(file);
            }
            else
            {
                var text = ((UserMessage)message).Message;
                var link = _urlRegex.Match(text ?? "");
                if (link.Success)
                {
                    item = outgoing ? new OutgoingUrlPreviewMessage() : new IncomingUrlPreviewMessage();
                    ((UrlPreviewMessageBase)item).Url = link.Value;
                }
                else
                {
                    item = outgoing ? new OutgoingUserMessage() : new IncomingUserMessage();
                }
                ((UserMessageBase)item).Text = text;
            }
            item.MessageId = message.MessageId;
            item.SenderName = message.Sender?.Nickname;
            item.Time = DateTimeOffset.FromUnixTimeMilliseconds(message.CreatedAt).LocalDateTime.ToString("HH:mm");
            return item;
        }
    }

    public abstract class UserMessageBase : ChatMessage
    {
        public string Text { get; set; }
    }

    public abstract class UrlPreviewMessageBase : UserMessageBase
    {
        public string Url { get; set; }
    }

    public abstract class FileMessageBase : ChatMessage
    {
        public string Url { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string ThumbnailUrl { get; private set; }
        public bool IsVideo => Type != null && Type.StartsWith("video", StringComparison.Ordinal);

        internal void Fill(FileMessage file)
        {
            Url = file.Url;
            Name = file.Name;
            Type = file.Type;
            ThumbnailUrl = file.Data;
        }
    }

    public class IncomingUserMessage : UserMessageBase
    {
    }

    public class OutgoingUserMessage : UserMessageBase
    {
    }

    public class IncomingUrlPreviewMessage : UrlPreviewMessageBase
    {
    }

    public class OutgoingUrlPreviewMessage : UrlPreviewMessageBase
    {
    }

    public class IncomingFileMessage : FileMessageBase
    {
    }

    public class OutgoingFileMessage : FileMessageBase
    {
    }
}
