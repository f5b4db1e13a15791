/*
 * Contract for avatar upload, with or without a follow-up update, and for push-notification and
 * device registration.
 */
using System.Threading.Tasks;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IGlobalService
	{
		Task PerformAvatarUploadAndUpdateAsync(string url, byte[] bytes);

		Task PerformAvatarUploadAsync(string url, byte[] bytes);

		Task RegisterForPushNotificationsAsync();

		void SaveDeviceInfo(string deviceToken);

		Task RefreshDeviceOnAutoLogin();
	}
}
