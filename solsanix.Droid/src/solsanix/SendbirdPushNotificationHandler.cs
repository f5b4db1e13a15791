using System;
using Newtonsoft.Json;


namespace solsanix
{
    public class SendbirdPushNotificationHandler
    {
        /// <summary>
        /// Key under which the push payload carries its Sendbird data.
        /// </summary>
        public static string REMOTEMESSAGE_ID = "sendbird";

        /// <summary>
        /// Fixed deep-link prefix; the channel URL is appended right after it and parsed back out
        /// by GetDeeplinkChannelUrlParam.
        /// </summary>
        static string _deeplinkUrlParam = "directchat?userid=";

        public SendbirdPushNotificationHandler()
        {
        }

        /**
         * This method determines whether {@code sendBirdData} holds a sendbird notification or not.
         * @param sendBirdData raw sendbird data of the push message
         * @return true if sendBirdData is not empty.
         */
        public bool IsSendBirdNotification(string sendBirdData)
        {
            // Only checks for content, not that the string is valid Sendbird JSON; Parse can still
            // throw on malformed input.
            return !String.IsNullOrEmpty(sendBirdData);
        }

        /**
         * This method returns {@link SendBirdNotification} instance, holding a sendbird notification information.
         * @param displayMessage message to display
         * @param sendBirdData raw sendbird json data
         * @return Returns a SendBirdNotification instance parsed from {@code sendBirdData}.
         */
        public SendBirdNotification GetSendBirdNotification(string displayMessage, string sendBirdData)
        {
            return SendBirdNotification.Parse(displayMessage, sendBirdData);
        }


        public string GetDefaultDeeplinkUrlParams(SendBirdNotification sendBirdObj)
        {
            // Builds "directchat?userid=" plus the channel URL, so the value after "userid=" is a
            // channel URL, not a user id.
            return _deeplinkUrlParam + sendBirdObj.ChannelUrl;
        }


        /**
         * This method parses channel url's parameter from deeplink url.
         */
        public static string GetDeeplinkChannelUrlParam(string deeplinkUrl)
        {
            // If the prefix is absent, IndexOf returns -1 and Substring throws. The Replace also
            // removes any later copy of the prefix inside the channel URL.
            return deeplinkUrl.Substring(deeplinkUrl.IndexOf(_deeplinkUrlParam, StringComparison.Ordinal)).Replace(_deeplinkUrlParam, "");
        }
    }


    public class SendBirdNotification
    {
        public string DisplayMessage;

        public string ChannelUrl
        {
            get
            {
                // Throws NullReferenceException when the payload had no "channel" object.
                return _channel.ChannelUrl;
            }
        }


        [JsonProperty("channel")]
        private Channel _channel;


        public static SendBirdNotification Parse(string displayMessage, string sendBirdJson)
        {
            // The private field is filled only through its JsonProperty attribute; a null or empty
            // payload makes this return null, and the next line then throws.
            var sendBirdObj = JsonConvert.DeserializeObject<SendBirdNotification>(sendBirdJson);
            sendBirdObj.DisplayMessage = displayMessage;
            return sendBirdObj;
        }


        // "channel" json object
        private class Channel
        {
            [JsonProperty("channel_url")]
            public string ChannelUrl;
        }
    }

}
