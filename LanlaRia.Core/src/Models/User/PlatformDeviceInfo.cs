/*
 * Describes a user's device record as sent to and read from the server: ids, token, Arn, type,
 * name, OS and version. SavePlatformDeviceInfoRequestData sends it nested under "device".
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class PlatformDeviceInfo
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "deviceToken")]
        public string DeviceToken { get; set; }

        [JsonProperty(PropertyName = "arn")]
        public string Arn { get; set; }

        [JsonProperty(PropertyName = "deviceType")]
        public string DeviceType { get; set; }

        [JsonProperty(PropertyName = "deviceName")]
        public string DeviceName { get; set; }

        [JsonProperty(PropertyName = "deviceOS")]
        public string DeviceOS { get; set; }

        [JsonProperty(PropertyName = "osVersion")]
        public string OsVersion { get; set; }

        /// <summary>
        /// Both flags read as false when their keys are missing, so an absent "active" looks the
        /// same as an inactive device.
        /// </summary>
        [JsonProperty(PropertyName = "active")]
        public bool Active { get; set; }

        [JsonProperty(PropertyName = "preferredDevice")]
        public bool PreferredDevice { get; set; }
    }
}
