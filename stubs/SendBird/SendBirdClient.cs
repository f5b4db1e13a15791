// Stand-in for the SendBird chat SDK (not served here): an in-memory chat service that keeps the users,
// 1:1 group channels and messages of every user of this process; one user is connected at a time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SendBird
{
    public class SendBirdException : Exception
    {
        public SendBirdException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public class User
    {
        public enum ConnectionStatusType
        {
            NON_AVAILABLE,
            ONLINE,
            OFFLINE
        }

        internal User(string userId)
        {
            UserId = userId;
            Nickname = userId;
        }

        public string UserId { get; }
        public string Nickname { get; internal set; }
        public string ProfileUrl { get; internal set; }
        public ConnectionStatusType ConnectionStatus { get; internal set; } = ConnectionStatusType.OFFLINE;
        internal List<string> PushTokens { get; } = new List<string>();
    }

    public class SendBirdClient
    {
        public delegate void ConnectHandler(User user, SendBirdException e);
        public delegate void DisconnectHandler();
        public delegate void RegisterPushTokenWithStatusHandler(PushTokenRegistrationStatus status, SendBirdException e);

        public enum PushTokenRegistrationStatus
        {
            SUCCESS,
            PENDING,
            ERROR
        }

        public class ChannelHandler
        {
            public Action<BaseChannel, BaseMessage> OnMessageReceived;
            public Action<BaseChannel> OnChannelChanged;
            public Action<GroupChannel> OnTypingStatusUpdated;
        }

        internal static readonly object Lock = new object();
        internal static readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        internal static readonly List<GroupChannel> Channels = new List<GroupChannel>();
        private static readonly Dictionary<string, ChannelHandler> _channelHandlers = new Dictionary<string, ChannelHandler>();
        private static string _appId;
        private static User _currentUser;

        public static void Init(string appId)
        {
            _appId = appId;
        }

        public static User GetCurrentUser()
        {
            return _currentUser;
        }

        public static void Connect(string userId, string accessToken, ConnectHandler handler)
        {
            if (string.IsNullOrEmpty(_appId))
            {
                handler?.Invoke(null, new SendBirdException(800100, "SendBirdClient.Init must be called before Connect."));
                return;
            }
            if (string.IsNullOrEmpty(userId))
            {
                handler?.Invoke(null, new SendBirdException(400100, "User id is empty."));
                return;
            }
            lock (Lock)
            {
                if (_currentUser != null)
                {
                    _currentUser.ConnectionStatus = User.ConnectionStatusType.OFFLINE;
                }
                _currentUser = GetOrAddUser(userId);
                _currentUser.ConnectionStatus = User.ConnectionStatusType.ONLINE;
            }
            handler?.Invoke(_currentUser, null);
        }

        public static void Disconnect(DisconnectHandler handler)
        {
            lock (Lock)
            {
                if (_currentUser != null)
                {
                    _currentUser.ConnectionStatus = User.ConnectionStatusType.OFFLINE;
                    _currentUser = null;
                }
            }
            handler?.Invoke();
        }

        public static void RegisterGCMPushTokenForCurrentUser(string token, RegisterPushTokenWithStatusHandler handler)
        {
            if (_currentUser == null)
            {
                handler?.Invoke(PushTokenRegistrationStatus.PENDING, null);
                return;
            }
            lock (Lock)
            {
                if (!_currentUser.PushTokens.Contains(token))
                {
                    _currentUser.PushTokens.Add(token);
                }
            }
            handler?.Invoke(PushTokenRegistrationStatus.SUCCESS, null);
        }

        public static void AddChannelHandler(string identifier, ChannelHandler handler)
        {
            lock (Lock)
            {
                _channelHandlers[identifier] = handler;
            }
        }

        public static void RemoveChannelHandler(string identifier)
        {
            lock (Lock)
            {
                _channelHandlers.Remove(identifier);
            }
        }

        internal static User GetOrAddUser(string userId)
        {
            if (!Users.TryGetValue(userId, out var user))
            {
                user = new User(userId);
                Users.Add(userId, user);
            }
            return user;
        }

        /// <summary>
        /// Hands a channel event to the handlers of the connected user when that user is a member.
        /// </summary>
        internal static void Notify(GroupChannel channel, Action<ChannelHandler> raise)
        {
            List<ChannelHandler> handlers;
            lock (Lock)
            {
                if (_currentUser == null || !channel.Members.Contains(_currentUser))
                {
                    return;
                }
                handlers = _channelHandlers.Values.ToList();
            }
            foreach (var handler in handlers)
            {
                raise(handler);
            }
        }
    }
}
