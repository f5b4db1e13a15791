/*
 * Carries extra task details under "relatedInfo": consumer and assignee ids and names, a quote
 * count, media and avatar links. The two avatar members are public fields rather than properties,
 * and Json.NET maps them the same way through their attributes. They and the media list start
 * non-null.
 */
namespace LanlaRia.Core.Models.Tasks
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class TaskRelatedData
    {
        [JsonProperty(PropertyName = "consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty(PropertyName="consumerUserId")]
        public string ConsumerUserId { get; set; }

        [JsonProperty(PropertyName = "ownerName")]
        public string OwnerName { get; set; }

        /// <summary>
        /// "quotes" here is a count, so the key must hold a number; an array would fail to convert
        /// to int.
        /// </summary>
        [JsonProperty("quotes")]
        public int QuotesTotal { get; set; }

        [JsonProperty("assignedUserProId")]
        public string AssignedUserProId { get; set; }

        [JsonProperty("assignedUserName")]
        public string AssignedUserName { get; set; }

        [JsonProperty(PropertyName = "ownerIsExistingCustomer")]
        public bool OwnerIsExistingCustomer { get; set; }

        [JsonProperty(PropertyName = "ownerAvatarMedia")]
        public SignedCookieUrl OwnerAvatarMedia = new SignedCookieUrl();

        [JsonProperty("media")]
        public List<TaskMediaData> TaskMedia { get; set; } = new List<TaskMediaData>();

        [JsonProperty(PropertyName = "assignedAvatarMedia")]
        public SignedCookieUrl AssignedAvatarMedia = new SignedCookieUrl();
    }
}
