/*
 * Contract for reading the device's details as PlatformDeviceInfo, the type
 * IUserAPI.RegisterDevice sends.
 */
using LanlaRia.Core.Models.User;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IPlatformSpecificDataService
	{
		PlatformDeviceInfo GetDeviceInfo();
	}
}
