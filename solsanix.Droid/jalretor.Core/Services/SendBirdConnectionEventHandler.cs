using System;
using MvvmCross;
using MvvmCross.Navigation;
using SendBird;
using jalretor.Core.ViewModels;

namespace jalretor.Core.Services
{
    /// <summary>
    /// Connects the user to the chat service and reports each attempt through conStatusDelegate
    /// (null on success, else the error text).
    /// </summary>
    public class SendBirdConnectionEventHandler
    {
        private string _userId;
        private string _deepLinkChannelUrl;
        private string _pushToken;

        public event Action<string> conStatusDelegate;

        public void LoginConnect(string userId)
        {
            _userId = userId;
            SendBirdClient.Init(LocalCache.Instance.GetValue(CacheKey.SendBirdAppId));
            SendBirdClient.Connect(userId, LocalCache.Instance.GetValue(CacheKey.SendBirdLoginAuthToken), (user, e) =>
            {
                if (e == null)
                {
                    LocalCache.Instance.CurrentUserId = user.UserId;
                    LocalCache.Instance.CurrentNickName = user.Nickname;
                    RegisterPushToken(_pushToken);
                    OpenDeepLinkedChannel();
                }
                conStatusDelegate?.Invoke(e?.Message);
            });
        }

        /// <summary>The channel is opened once connected, at once when already so.</summary>
        public void SetDeepLinkChannelUrl(string url)
        {
            _deepLinkChannelUrl = url;
            OpenDeepLinkedChannel();
        }

        /// <summary>A token given before connecting is registered on connect.</summary>
        public void RegisterPushToken(string token)
        {
            _pushToken = token;
            if (!string.IsNullOrEmpty(token) && SendBirdClient.GetCurrentUser() != null)
            {
                SendBirdClient.RegisterGCMPushTokenForCurrentUser(token, null);
            }
        }

        public void Disconnect()
        {
            SendBirdClient.Disconnect(null);
        }

        public void Reconnect()
        {
            if (_userId != null)
            {
                LoginConnect(_userId);
            }
        }

        private void OpenDeepLinkedChannel()
        {
            if (string.IsNullOrEmpty(_deepLinkChannelUrl) || SendBirdClient.GetCurrentUser() == null)
            {
                return;
            }
            var channelUrl = _deepLinkChannelUrl;
            _deepLinkChannelUrl = null;
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ChattingViewModel, string>(channelUrl);
        }
    }
}
