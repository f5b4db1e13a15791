/*
 * Runs avatar uploads and push-notification device registration for the signed-in professional,
 * and ties the upload, professional, user, cache and secure-storage services together. An avatar
 * upload first asks for an upload URL, then sends the JPEG bytes to it, then points the cached
 * professional's avatar at the new media. The result goes out to subscribers as an
 * AvatarUpdateMessage. Device data lives as JSON in secure storage under Keys.HkDeviceInformation.
 * SaveDeviceInfo writes it and sets SharedAppSettings.RequiresDeviceRegistration.
 * RegisterForPushNotificationsAsync later sends it to the server when that flag is set.
 */
using Newtonsoft.Json;
using System;
using System.Web;
using LanlaRia.Core.Services;
using LanlaRia.Core.Services.Interfaces;
using System.Threading.Tasks;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models;
using CyveVia.Core.Messages;
using MvvmCross.Plugin.Messenger;
using CyveVia.Core.Utils;
using System.Net.Http.Headers;
using LanlaRia.Core.Models.User;
using Newtonsoft.Json.Serialization;
using LanlaRia.Core.Rest;


namespace TalbeTo.Core.Services
{
    public class GlobalService : IGlobalService
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IUploadService _uploadService;
        private readonly IDialogService _dialogService;
        private readonly IMemoryCacheService _cacheService;
        private readonly IProfessionalService _professionalService;
        private readonly IPlatformSpecificDataService _platformSpecificDataService;
        private readonly IUserService _userService;
        private ISecureStorageService _secureStorageService;

        /// <summary>
        /// Static, so one flag is shared by all instances; it is true only while
        /// PerformAvatarUploadAndUpdateAsync is running.
        /// </summary>
        public static bool IsBusyAvatarUpdate = false;

        private readonly IMvxMessenger _messenger;

        public GlobalService(
            IAuthenticationService authenticationService,
            IUploadService uploadService,
            IMemoryCacheService cacheService,
            IProfessionalService professionalService,
            IMvxMessenger messenger,
            IPlatformSpecificDataService platformSpecificDataService,
            ISecureStorageService secureStorageService,
            IUserService userService
            )
        {
            _authenticationService = authenticationService;
            _uploadService = uploadService;
            _cacheService = cacheService;
            _professionalService = professionalService;
            _messenger = messenger;
            _platformSpecificDataService = platformSpecificDataService;
            _secureStorageService = secureStorageService;
            _userService = userService;
        }

        public async Task PerformAvatarUploadAndUpdateAsync(string url, byte[] bytes)
        {
            // The flag is reset after the try/catch, which catches every exception, so it is
            // cleared on failure as well as on success.
            IsBusyAvatarUpdate = true;
            string errorMessage = null;
            try
            {
                // 1. Obtain presigned URL
                var mediaType = "image/jpeg";
                // Both the upload URL request and the upload itself use the same media type, so
                // the stored object's content type matches the request.
                var request = _uploadService.GetUniqueUploadUrlRequestDataFor(mediaType);
                var result =
                    await _uploadService.RequestAvatarUploadURLAsync(request);

                // Update the professional details
                await _uploadService.PerformUploadAsync(result.Message.Media.Url.Url, mediaType, bytes);
                // The professional is loaded by the id held in the memory cache, so a cached
                // Keys.ProId must exist before this runs. The profile is changed and saved again
                // with only the avatar reference replaced.
                var proData = await _professionalService.GetProfessional(_cacheService.Get<string>(Keys.ProId));
                // The profile stores the media's external id, not the upload URL.
                proData.Message.Pro.AvatarURL = result.Message.Media.ExternalId;
                DefaultResponseData<GetProfessionalResponseData> updatedProResult =
                    await _professionalService.SaveProfessional(proData.Message);

                //update thumbnail cachekey
                if (result.Message.Media.ThumbnailUrl != null && !string.IsNullOrEmpty(result.Message.Media.ThumbnailUrl.Url))
                {
                    // The thumbnail is cached only when the response has a non-empty thumbnail
                    // URL; otherwise the previous cached avatar stays.
                    _cacheService.Set(Keys.ProAvatarUrl, result.Message.Media.ThumbnailUrl);
                }

            }
            catch (Exception e)
            {
                // Any failure in the chain stops the remaining steps. For example, a failed upload
                // means the profile is never saved.
                errorMessage = e.Message;
            }

            IsBusyAvatarUpdate = false;

            // Exactly one message is published per call: success carries "Avatar upload complete"
            // and true, failure carries the exception text and false.
            var message = new AvatarUpdateMessage(this, errorMessage ?? "Avatar upload complete", errorMessage == null);
            _messenger.Publish(message);
        }

        /// <summary>
        /// Upload only: the steps of PerformAvatarUploadAndUpdateAsync without the profile save.
        /// </summary>
        public async Task PerformAvatarUploadAsync(string url, byte[] bytes)
        {
            var mediaType = "image/jpeg";
            // This has no try/catch, so exceptions reach the caller; it neither sets
            // IsBusyAvatarUpdate nor publishes a message.
            var result = await _uploadService.RequestAvatarUploadURLAsync(_uploadService.GetUniqueUploadUrlRequestDataFor(mediaType));
            await _uploadService.PerformUploadAsync(result.Message.Media.Url.Url, mediaType, bytes);
        }

        public void SaveDeviceInfo(string receivedDeviceToken)
        {
            // A null or empty token is ignored completely: nothing is stored and the registration
            // flag is left unchanged.
            if (!string.IsNullOrEmpty(receivedDeviceToken))
            {
                Logs.Write("Registering Remote Notifications Token");
                var jsonPlatformDeviceInfo = _secureStorageService.GetValue(Keys.HkDeviceInformation);
                var deviceInfo = string.IsNullOrEmpty(jsonPlatformDeviceInfo) ? null : JsonConvert.DeserializeObject<PlatformDeviceInfo>(jsonPlatformDeviceInfo);

                // When device info is already stored it is reused, so the DeviceId stays the same
                // across token refreshes and only the token changes.
                if (deviceInfo == null)
                {
                    // The new id is a minute-precision local timestamp followed by a new GUID, so
                    // two ids created in the same minute still differ.
                    var deviceId = DateTime.Now.ToString("MMddyyyyHHmm") + Guid.NewGuid();
                    deviceInfo = _platformSpecificDataService.GetDeviceInfo();

                    deviceInfo.DeviceId = deviceId;
                    deviceInfo.DeviceType = SharedAppSettings.Platform;
                }

                deviceInfo.DeviceToken = receivedDeviceToken;
                _secureStorageService.SetValue(Keys.HkDeviceInformation, JsonConvert.SerializeObject(deviceInfo));
                // Marks the stored info as pending, so the next RegisterForPushNotificationsAsync
                // call sends it.
                SharedAppSettings.RequiresDeviceRegistration = true;
            }
        }
        
        /// <summary>
        /// Re-sends the stored device info on every auto-login, regardless of
        /// RequiresDeviceRegistration. The response is not stored, and exceptions reach the caller.
        /// </summary>
        public async Task RefreshDeviceOnAutoLogin()
        {
            var deviceInfoRaw = _secureStorageService.GetValue(Keys.HkDeviceInformation);
            var deviceInfo = string.IsNullOrEmpty(deviceInfoRaw) ? null : JsonConvert.DeserializeObject<PlatformDeviceInfo>(deviceInfoRaw);
            if(deviceInfo == null)
            {
                Logs.Write("No device info found - Registered Device not refreshed");
                return;
            }
            var successResponse = await _userService.RegisterDevice(deviceInfo);
        }

        public async Task RegisterForPushNotificationsAsync()
        {
            if (SharedAppSettings.RequiresDeviceRegistration)
            {
                var deviceInfoRaw = _secureStorageService.GetValue(Keys.HkDeviceInformation);
                var deviceInfo = string.IsNullOrEmpty(deviceInfoRaw) ? null : JsonConvert.DeserializeObject<PlatformDeviceInfo>(deviceInfoRaw);
                if (deviceInfo != null)
                {
                    try
                    {
                        var successResponse = await _userService.RegisterDevice(deviceInfo);
                        // On success the serialized server response replaces the stored device
                        // info, so later reads deserialize that response as PlatformDeviceInfo.
                        _secureStorageService.SetValue(Keys.HkDeviceInformation, JsonConvert.SerializeObject(successResponse));
                    }
                    catch (Exception ex)
                    {
                        var errorResponse = LanlaRia.Core.Rest.ApiClient.Instance.HandleApiException(ex);
                        Logs.Write("RegisterForPushNotifications Failed: " + errorResponse.GetFormattedString());
                        // Returning here skips the flag reset below, so a failed registration is
                        // retried on the next call.
                        return;
                    }
                }
                else
                {
                    // With no stored info the method falls through and clears the flag, so it does
                    // not retry until SaveDeviceInfo sets it again.
                    Logs.Write("Registering For Remote Notifications Invoked, but no '" + Keys.HkDeviceInformation + "' found");
                }
            }
            // mark as done
            SharedAppSettings.RequiresDeviceRegistration = false;
        }
    }
}
