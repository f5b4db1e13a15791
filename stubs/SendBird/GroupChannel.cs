// Stand-in for the SendBird chat SDK (not served here): channels, their messages and the queries over
// them, all kept in memory by SendBirdClient.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SendBird
{
    public class BaseChannel
    {
        public delegate void SendUserMessageHandler(UserMessage message, SendBirdException e);
        public delegate void SendFileMessageHandler(FileMessage message, SendBirdException e);

        internal readonly List<BaseMessage> Messages = new List<BaseMessage>();
        private static long _lastMessageId;

        public string Url { get; internal set; }
        public string Name { get; internal set; }
        public string Data { get; internal set; }

        public UserMessage SendUserMessage(string message, SendUserMessageHandler handler)
        {
            var userMessage = new UserMessage { Message = message };
            var error = Add(userMessage);
            handler?.Invoke(error == null ? userMessage : null, error);
            return userMessage;
        }

        public FileMessage SendFileMessageWithURL(string url, string name, string type, int size, string data, SendFileMessageHandler handler)
        {
            var fileMessage = new FileMessage { Url = url, Name = name, Type = type, Size = size, Data = data };
            var error = Add(fileMessage);
            handler?.Invoke(error == null ? fileMessage : null, error);
            return fileMessage;
        }

        public PreviousMessageListQuery CreatePreviousMessageListQuery()
        {
            return new PreviousMessageListQuery(this);
        }

        private SendBirdException Add(BaseMessage message)
        {
            var channel = (GroupChannel)this;
            lock (SendBirdClient.Lock)
            {
                var sender = SendBirdClient.GetCurrentUser();
                if (sender == null || !channel.Members.Contains(sender))
                {
                    return new SendBirdException(400108, "Not connected as a member of this channel.");
                }
                message.MessageId = ++_lastMessageId;
                message.ChannelUrl = Url;
                message.Sender = sender;
                message.CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                Messages.Add(message);
                foreach (var member in channel.Members.Where(m => m != sender))
                {
                    channel.Unread[member.UserId] = channel.Unread.GetValueOrDefault(member.UserId) + 1;
                }
            }
            SendBirdClient.Notify(channel, h => h.OnChannelChanged?.Invoke(channel));
            return null;
        }
    }

    public class GroupChannel : BaseChannel
    {
        public delegate void GroupChannelCreateHandler(GroupChannel channel, SendBirdException e);
        public delegate void GroupChannelGetHandler(GroupChannel channel, SendBirdException e);

        internal readonly Dictionary<string, int> Unread = new Dictionary<string, int>();
        private readonly HashSet<User> _typing = new HashSet<User>();

        public List<User> Members { get; } = new List<User>();
        public int MemberCount => Members.Count;
        public bool IsDistinct { get; internal set; }
        public BaseMessage LastMessage => Messages.LastOrDefault();

        /// <summary>Unread messages of the connected user.</summary>
        public int UnreadMessageCount
        {
            get
            {
                var user = SendBirdClient.GetCurrentUser();
                return user == null ? 0 : Unread.GetValueOrDefault(user.UserId);
            }
        }

        public void MarkAsRead()
        {
            var user = SendBirdClient.GetCurrentUser();
            if (user != null && Unread.Remove(user.UserId))
            {
                SendBirdClient.Notify(this, h => h.OnChannelChanged?.Invoke(this));
            }
        }

        public void StartTyping()
        {
            SetTyping(true);
        }

        public void EndTyping()
        {
            SetTyping(false);
        }

        /// <summary>The members typing now, the connected user left out.</summary>
        public List<User> GetTypingMembers()
        {
            lock (SendBirdClient.Lock)
            {
                return _typing.Where(u => u != SendBirdClient.GetCurrentUser()).ToList();
            }
        }

        private void SetTyping(bool typing)
        {
            var user = SendBirdClient.GetCurrentUser();
            if (user == null)
            {
                return;
            }
            lock (SendBirdClient.Lock)
            {
                if (typing ? !_typing.Add(user) : !_typing.Remove(user))
                {
                    return;
                }
            }
            SendBirdClient.Notify(this, h => h.OnTypingStatusUpdated?.Invoke(this));
        }

        /// <summary>
        /// A distinct channel is reused when one with the same members exists; otherwise a new channel
        /// is made, under the asked url when there is one.
        /// </summary>
        public static void CreateChannel(GroupChannelParams channelParams, GroupChannelCreateHandler handler)
        {
            GroupChannel channel;
            lock (SendBirdClient.Lock)
            {
                var userIds = channelParams.UserIds.Distinct().ToList();
                channel = channelParams.IsDistinct
                    ? SendBirdClient.Channels.FirstOrDefault(c => c.IsDistinct && c.Members.Count == userIds.Count && c.Members.All(m => userIds.Contains(m.UserId)))
                    : null;
                if (channel == null)
                {
                    if (channelParams.ChannelUrl != null && SendBirdClient.Channels.Any(c => c.Url == channelParams.ChannelUrl))
                    {
                        handler?.Invoke(null, new SendBirdException(400202, "A channel with this url exists."));
                        return;
                    }
                    channel = new GroupChannel
                    {
                        Url = channelParams.ChannelUrl ?? "sendbird_group_channel_" + Guid.NewGuid().ToString("N"),
                        Name = channelParams.Name,
                        Data = channelParams.Data,
                        IsDistinct = channelParams.IsDistinct
                    };
                    channel.Members.AddRange(userIds.Select(SendBirdClient.GetOrAddUser));
                    SendBirdClient.Channels.Add(channel);
                }
            }
            handler?.Invoke(channel, null);
        }

        public static void GetChannel(string channelUrl, GroupChannelGetHandler handler)
        {
            GroupChannel channel;
            lock (SendBirdClient.Lock)
            {
                channel = SendBirdClient.Channels.FirstOrDefault(c => c.Url == channelUrl);
            }
            handler?.Invoke(channel, channel == null ? new SendBirdException(400201, "Channel not found.") : null);
        }

        public static GroupChannelListQuery CreateMyGroupChannelListQuery()
        {
            return new GroupChannelListQuery();
        }
    }

    public class GroupChannelParams
    {
        public List<string> UserIds { get; set; } = new List<string>();
        public bool IsDistinct { get; set; }
        public string ChannelUrl { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
    }

    /// <summary>The connected user's channels, the latest active first.</summary>
    public class GroupChannelListQuery
    {
        public delegate void GroupChannelListQueryResultHandler(List<GroupChannel> channels, SendBirdException e);

        private int _offset;

        public bool IncludeEmpty { get; set; }
        public int Limit { get; set; } = 20;
        public bool HasNext { get; private set; } = true;

        public void Next(GroupChannelListQueryResultHandler handler)
        {
            var user = SendBirdClient.GetCurrentUser();
            if (user == null)
            {
                handler?.Invoke(null, new SendBirdException(800101, "Connection required."));
                return;
            }
            List<GroupChannel> page;
            lock (SendBirdClient.Lock)
            {
                page = SendBirdClient.Channels
                    .Where(c => c.Members.Contains(user) && (IncludeEmpty || c.LastMessage != null))
                    .OrderByDescending(c => c.LastMessage?.CreatedAt ?? 0)
                    .Skip(_offset).Take(Limit).ToList();
            }
            _offset += page.Count;
            HasNext = page.Count == Limit;
            handler?.Invoke(page, null);
        }
    }

    /// <summary>Pages through a channel's messages from the newest back.</summary>
    public class PreviousMessageListQuery
    {
        public delegate void MessageListQueryResult(List<BaseMessage> messages, SendBirdException e);

        private readonly BaseChannel _channel;
        private long _beforeId = long.MaxValue;

        internal PreviousMessageListQuery(BaseChannel channel)
        {
            _channel = channel;
        }

        public bool HasMore { get; private set; } = true;

        /// <summary>reverse = true gives the newest message first.</summary>
        public void Load(int limit, bool reverse, MessageListQueryResult handler)
        {
            List<BaseMessage> page;
            lock (SendBirdClient.Lock)
            {
                page = _channel.Messages.Where(m => m.MessageId < _beforeId).Reverse().Take(limit).ToList();
            }
            if (page.Count > 0)
            {
                _beforeId = page[page.Count - 1].MessageId;
            }
            HasMore = page.Count == limit;
            if (!reverse)
            {
                page.Reverse();
            }
            handler?.Invoke(page, null);
        }
    }
}
