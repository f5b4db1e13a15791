/*
 * Reply with a status and a "message" that is parsed into the same shape as the save request,
 * holding the device.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class SavePlatformDeviceInfoResponseData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public SavePlatformDeviceInfoRequestData Message { get; set; }
    }
}
