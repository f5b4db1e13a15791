/*
 * Entry point a host app uses to configure and drive the chat module on Android. Initialize stores
 * the auth token, app key, API URL, name and version in LocalCache. InitializeViewLookup then maps
 * chat view models to Android views, registers the dialog service and runs the core app's static
 * setup. The remaining methods forward push tokens, connection control and deep links to the
 * SendBirdViewSupport singleton.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross;
using MvvmCross.Views;
using jalretor.Core.Services;
using jalretor.Core.Services.Interfaces;
using jalretor.Core.ViewModels;
using solsanix.Droid.Views;
using ralveza.Android.Views;

namespace ralveza.Android
{
    public class ChatContext
    {
        public static ChatContext Instance = new ChatContext();

        /// <summary>
        /// Only authToken is required and the other arguments fall back to their defaults; each
        /// call overwrites the matching LocalCache keys.
        /// </summary>
        public void Initialize(string authToken, string appKey = "YOUR_SENDBIRD_APP_ID", string apiUrl = "http://dev.api.chatservice.example/api/v1", string appName = "SendBird Sample UI (Xamarin)", string appVersion = "1.0", bool enableInfoLogging = false)
        {
            LocalCache.Instance.PlatformTypeAndroid = true;
            LocalCache.Instance.AddValue(CacheKey.SendBirdAppId, appKey);
            LocalCache.Instance.AddValue(CacheKey.AppName, appName);
            LocalCache.Instance.AddValue(CacheKey.AppVersion, appVersion);
            LocalCache.Instance.AddValue(CacheKey.ApiUrl, apiUrl);
            LocalCache.Instance.AddValue(CacheKey.SendBirdLoginAuthToken, authToken);
        }

        /// <summary>
        /// The chatViewType parameter is not read.
        /// </summary>
        public void InitializeViewLookup(IMvxViewsContainer container, Type chatViewType)
        {
            // Each chat view model type is paired with the Android view that renders it; AddAll
            // registers all four pairs with the container.
            var viewLookup = new Dictionary<Type, Type>
            {
                [typeof(ChatListViewModel)] = typeof(ChatsView),
                [typeof(ChattingViewModel)] = typeof(ChattingView),
                [typeof(LargeMediaViewModel)] = typeof(TalbeTo.Droid.Views.ChatLargeMediaView),
                [typeof(BottomSheetViewModel)] = typeof(BottomSheetView)
            };

            // The dialog service and the view mappings are registered before the core app's static
            // initialization runs.
            Mvx.IoCProvider.RegisterSingleton<IDialogService>(() => new jalretor.Droid.Services.DialogService());
            container.AddAll(viewLookup);
            jalretor.Core.App.StaticInitialize();
        }

        public Assembly GetViewModelAssembly()
        {
            return typeof(ChatListViewModel).GetTypeInfo().Assembly;
        }

        public Assembly GetValueConverterAssembly()
        {
            return typeof(solsanix.Converters.UnreadMessageCountVisibility).GetTypeInfo().Assembly;
        }

        public void RegisterPushToken(string token)
        {
            SendBirdViewSupport.Instance.RegisterPushToken(token);
        }

        /// <summary>
        /// The channel URL is held in a static field until the next LoginConnect passes it on and
        /// clears it.
        /// </summary>
        public void SetDeeplink(string channelUrl)
        {
            SendBirdViewSupport.Deeplink = channelUrl;
        }

        public void Disconnect()
        {
            SendBirdViewSupport.Instance.Disconnect();
        }

        public void Reconnect()
        {
            SendBirdViewSupport.Instance.Reconnect();
        }
    }
}
