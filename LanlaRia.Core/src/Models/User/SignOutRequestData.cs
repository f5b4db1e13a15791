/*
 * Sign-out request carrying a device id, named "deviceId" through Refit's AliasAs.
 */
namespace LanlaRia.Core.Models.User
{
    using Refit;

    public class SignOutRequestData
    {
        [AliasAs("deviceId")]
        public string DeviceId { get; set; }
    }
}
