using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    /// <summary>
    /// Device information used to instantiate login.
    /// </summary>
    public class DeviceInformationData
    {
        ///<summary>
        /// Device ID.
        /// </summary>
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        ///<summary>
        /// Device token.
        /// </summary>
        [JsonProperty("deviceToken")]
        public string DeviceToken { get; set; }

        ///<summary>
        /// Device type.
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        ///<summary>
        /// Device name.
        /// </summary>
        [JsonProperty("deviceName")]
        public string DeviceName { get; set; }

        ///<summary>
        /// Device OS.
        /// </summary>
        [JsonProperty("deviceOS")]
        public string DeviceOS { get; set; }

        ///<summary>
        /// Device OS Version.
        /// </summary>
        [JsonProperty("osVersion")]
        public string OSVersion { get; set; }

        /// <summary>
        /// The arguments are set in field order; because they are all strings, swapping two of them
        /// still compiles.
        /// </summary>
        public DeviceInformationData(string deviceId, string deviceToken, string deviceType, string deviceName, string deviceOS,
            string osVersion)
        {
            DeviceId = deviceId;
            DeviceToken = deviceToken;
            DeviceType = deviceType;
            DeviceName = deviceName;
            DeviceOS = deviceOS;
            OSVersion = osVersion;
        }
    }
}
