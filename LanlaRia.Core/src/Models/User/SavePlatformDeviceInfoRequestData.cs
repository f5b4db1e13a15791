/*
 * Request body that nests a device record under "device".
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class SavePlatformDeviceInfoRequestData
    {
        [JsonProperty(PropertyName = "device")]
        public PlatformDeviceInfo Device { get; set; }
    }
}
