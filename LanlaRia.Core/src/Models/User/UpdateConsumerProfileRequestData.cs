/*
 * Consumer profile update request that extends ConsumerProfileData and adds avatar upload details
 * under "avatarURLInfo".
 */
namespace LanlaRia.Core.Models.User
{
    using LanlaRia.Core.Models.MediaStorage;
    using Newtonsoft.Json;

    public class UpdateConsumerProfileRequestData : ConsumerProfileData
    {
        /// <summary>
        /// Additional info required if user wants to update their avatar
        /// </summary>
        [JsonProperty(PropertyName = "avatarURLInfo", NullValueHandling = NullValueHandling.Ignore)]
        public RequestAvatarData UpdateAvatarData = new RequestAvatarData();

        /// <summary>
        /// Adds "externalId" to the upload URL request fields.
        /// </summary>
        public class RequestAvatarData : UploadUrlRequestData
        {
            [JsonProperty("externalId")]
            public string ExternalId { get; set; }
        }
    }
}
