/*
 * Notification preference reply in three levels: a status plus message, a message wrapping
 * "userPreferences", and data holding a user id and six on/off flags.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class UserPreferencesResponseData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// "message" here is an object, not text, and it holds the preferences.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public UserPreferencesResponseMessageData Message { get; set; }
    }

    public class UserPreferencesResponseMessageData
    {
        [JsonProperty(PropertyName = "userPreferences")]
        public UserPreferencesData UserPreferences { get; set; }
    }

    /// <summary>
    /// Each flag reads false when its key is missing, so absence and an explicit off look alike.
    /// </summary>
    public class UserPreferencesData
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "notifyScheduleReminders")]
        public bool NotifyScheduleReminders { get; set; }

        [JsonProperty(PropertyName = "notifyNewScheduleTask")]
        public bool NotifyNewScheduleTask { get; set; }

        [JsonProperty(PropertyName = "notifyTaskAssignedToMe")]
        public bool NotifyTaskAssignedToMe { get; set; }

        [JsonProperty(PropertyName = "notifyCompleteMyTasks")]
        public bool NotifyCompleteMyTasks { get; set; }

        [JsonProperty(PropertyName = "notifyChatMessageReceived")]
        public bool NotifyChatMessageReceived { get; set; }

        [JsonProperty(PropertyName = "notifyQuoteReceived")]
        public bool NotifyQuoteReceived { get; set; }
    }
}
