using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Firebase.Messaging;

namespace FCMClient
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    internal class MyFireMessagingService : FirebaseMessagingService
    {
        const string TAG = "FirebaseMessagingService";
        private string UnreadNotificationsKey = "UnreadNotifications";
        // This is evaluated when the class is first used, so it relies on the application context
        // being available by then.
        static readonly string prefKey = Android.App.Application.Context.PackageName + ".GlobalInfo";
        static ISharedPreferences preferences;

        static ISharedPreferences GetPreferences()
        {
            if (preferences == null)
            {
                preferences = Android.App.Application.Context.GetSharedPreferences(prefKey, FileCreationMode.Private);
            }

            return preferences;
        }

        private int RetrieveAndUpdateUnreadCount()
        {
            int unreadCount = GetPreferences().GetInt(UnreadNotificationsKey, 0);
            unreadCount++;

            //Update Local Value
            GetPreferences().Edit().PutInt(UnreadNotificationsKey, unreadCount).Commit();

            return unreadCount;
        }

        static solsanix.SendbirdPushNotificationHandler sendBirdHandler = new solsanix.SendbirdPushNotificationHandler();

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            Log.Debug(TAG, "---->OnMessageReceived");

            string urlString = "talbetoapp://talbetoapp.com/landing?";
            // TryGetValue sets urlString to null when "deeplink" is absent, discarding the default
            // above; a null value routes the message to the chat branch.
            message.Data.TryGetValue("deeplink", out urlString);

            if (urlString != null)
            {
                // displayMessage is null when "alert" is missing, which gives the notification
                // empty text.
                message.Data.TryGetValue("alert", out var displayMessage);
                SpawnSystemTrayNotification(urlString, displayMessage);

                // This is a case-sensitive substring match, so any deep link containing "quoteid"
                // anywhere also triggers a quote refresh.
                if (urlString.Contains("quoteid"))
                {
                    var messenger = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();
                    messenger.Publish(new CyveVia.Core.Messages.RefreshQuoteReceivedMessage(this));
                }
            }
            else
            {
                message.Data.TryGetValue("message", out string displayMessage);
                message.Data.TryGetValue(solsanix.SendbirdPushNotificationHandler.REMOTEMESSAGE_ID, out string pushMessageId);
                string systemMessage = displayMessage;
                    
                // A message with no deeplink that is not a SendBird push produces no notification
                // and no badge change.
                if (sendBirdHandler.IsSendBirdNotification(pushMessageId))
                {
                    //Send Bird Push Message
                    Log.Debug(TAG, "Message sendbird: " + pushMessageId);
                    solsanix.SendBirdNotification notification = sendBirdHandler.GetSendBirdNotification(displayMessage, pushMessageId);
                    systemMessage = notification.DisplayMessage;

                    urlString = "elsariaapp://elsariaapp.com/" + sendBirdHandler.GetDefaultDeeplinkUrlParams(notification);

                    SpawnSystemTrayNotification(urlString, systemMessage);
                }
            }

            
        }

        void SpawnSystemTrayNotification(string urlString, string displayMessage)
        {
            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            var linkAction = new Intent(Intent.ActionView, Android.Net.Uri.Parse(urlString));

            linkAction.AddFlags(ActivityFlags.ClearTop);

            int iconId = Android.App.Application.Context.ApplicationInfo.Icon;
            // The stored count only grows here. Each spawned notification adds one, so the badge
            // and SetNumber keep climbing until other code resets the preference.
            int numUnread = RetrieveAndUpdateUnreadCount();

            XamarinShortcutBadger.ShortcutBadger.ApplyCount(this, numUnread);

            // Request code 0 is reused for every notification, and OneShot lets the intent fire
            // only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, linkAction, PendingIntentFlags.OneShot);
            Notification notification = new NotificationCompat.Builder(this)
                .SetContentTitle("TalbeTo")
                .SetContentText(displayMessage)
                .SetSmallIcon(iconId)
                .SetNumber(numUnread)
                .SetDefaults((int)NotificationDefaults.Sound)
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true)
                .Build();

            // The fixed id 1 makes each new notification replace the previous one in the tray,
            // while the unread count still accumulates.
            notificationManager.Notify(1, notification);
        }
    }
}
