/*
 * Lazily created singleton that owns the connection and start-chat handlers and exposes their
 * operations. The first connection status message builds the chat list view model and its
 * ChatsView. Later messages find chatsView already set and do nothing. A pending deep link is held
 * statically and handed to the connection handler on the next login only.
 */
using MvvmCross;
using jalretor.Core;
using jalretor.Core.Services;
using solsanix.Droid.Views;

namespace ralveza.Android.Views
{
    public class SendBirdViewSupport
    {
        private static SendBirdViewSupport _instance;
        private SendBirdConnectionEventHandler _connectionHandler;
        private SendBirdStartChatEventHandler _startChatHandler;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static SendBirdViewSupport Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SendBirdViewSupport();
                }
                return _instance;
            }
        }

        public MvvmCross.ViewModels.IMvxViewModel viewModel;
        public ChatsView chatsView;

        protected SendBirdViewSupport()
        {
            _connectionHandler = new SendBirdConnectionEventHandler();
            _startChatHandler = new SendBirdStartChatEventHandler();
            // Fires for every status message, but the list is built only while chatsView is still
            // null.
            _connectionHandler.conStatusDelegate += async (string message) =>
            {
                if (chatsView == null)
                {
                    ShowChatList();
                }
            };
        }

        public static string Deeplink;

        public void ShowChatList()
        {
            var viewLoader = Mvx.IoCProvider.Resolve<MvvmCross.ViewModels.IMvxViewModelLoader>();
            var request = MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(jalretor.Core.ViewModels.ChatListViewModel));
            // Loaded from a default request with no parameters or saved state; the view model and
            // view are both kept in public fields.
            viewModel = viewLoader.LoadViewModel(request, null, null);
            chatsView = new ChatsView();
            chatsView.DataContext = viewModel;
        }

        public void AddConnectionEventHandler(ISendBirdConnectionEventDelegate handler)
        {
            // Every call adds another subscription and none is removed, so registering the same
            // handler twice makes it receive each message twice.
            _connectionHandler.conStatusDelegate += (string message) =>
            {
                handler.HandleConnectionResult(message);
            };
        }

        public void LoginConnect(string userId, string authToken = "")
        {
            // An empty token keeps whatever token is already cached, such as the one stored by
            // ChatContext.Initialize.
            if (!string.IsNullOrEmpty(authToken))
            {
                LocalCache.Instance.AddValue(CacheKey.SendBirdLoginAuthToken, authToken);
            }
            _connectionHandler.LoginConnect(userId);
            _connectionHandler.SetDeepLinkChannelUrl(Deeplink);
            // Cleared after being passed on so the deep link applies to one login only.
            Deeplink = "";
        }

        public void StartNewChat(string toUserId)
        {
            _startChatHandler.StartNewChat(toUserId);
        }

        public void RegisterPushToken(string token)
        {
            _connectionHandler.RegisterPushToken(token);
        }

        public void Disconnect()
        {
            _connectionHandler.Disconnect();
        }

        public void Reconnect()
        {
            _connectionHandler.Reconnect();
        }
    }
}
