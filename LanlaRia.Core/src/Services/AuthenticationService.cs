/*
 * Wraps the user REST API for password login, social login, password reset and sign-out, and keeps
 * the auth token and its expiry in secure storage. Password login and sign-out both read
 * serialized device information from secure storage under the same key. Login attaches the full
 * device data to its request, and sign-out attaches only the device id. A successful password
 * login writes the token pair that GetAuthToken and HasAuthDetails read and that DeleteAuthDetails
 * removes. CustomerService, IdeasService and InvoiceService pass GetAuthToken's value on each of
 * their API calls.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IUserAPI userAPI;
        private readonly ISecureStorageService _secureStorageService;

        /// <summary>
        /// The user API comes from the shared ApiClient singleton; only the storage service is
        /// supplied by the caller.
        /// </summary>
        public AuthenticationService(ISecureStorageService secureStorageService)
        {
            userAPI = ApiClient.Instance.UserApi();
            _secureStorageService = secureStorageService;
        }

        public async Task<LoginResponseData> AuthenticateAsync(string userName, string password)
        {

            try
            {
                // Device info is optional: a null or empty stored value gives a null device, and
                // the login is still sent with deviceData left null.
                var userDeviceInfoJson = _secureStorageService.GetValue(Keys.HkDeviceInformation);
                var userDeviceInfo = string.IsNullOrEmpty(userDeviceInfoJson) ? null : JsonConvert.DeserializeObject<PlatformDeviceInfo>(userDeviceInfoJson);

                DeviceInformationData deviceData = null;
                if (userDeviceInfo != null)
                {
                    deviceData = new DeviceInformationData(userDeviceInfo.DeviceId, userDeviceInfo.DeviceToken, userDeviceInfo.DeviceType, userDeviceInfo.DeviceName, userDeviceInfo.DeviceOS, userDeviceInfo.OsVersion);
                }

                var requestParams = new LoginRequestData(userName, password, deviceData);

                var responseData = await userAPI.AttemptLoginAsync(requestParams);
                     
                // Only an OK status stores the token; any other status is returned to the caller
                // rather than thrown, unlike ResetPassword and SignOut.
                if (responseData.Status == ResponseStatus.STATUS_OK)
                {
                            // The expiry is stored as the text from ExpiresOn's ToString, and
                            // HasAuthDetails later checks only that this text is non-empty.
                            PersistAuthDetails(responseData.Message.AuthInfo.AuthToken,
                                responseData.Message.AuthInfo.ExpiresOn.ToString());
                        }

                return responseData;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        
        /// <summary>
        /// The social login response is returned as is; unlike AuthenticateAsync, no token is
        /// persisted here.
        /// </summary>
        public async Task<SocialAuthResponseData> AuthenticateSocialAsync(string socialAuthType, string token, string expiresIn, string secret = "")
        {
            try
            {
                int expiresInValue;
                // An expiresIn that does not parse as an int, such as "abc" or "", becomes null in
                // the request instead of failing; "3600" becomes 3600.
                var requestParams = new SocialAuthData(token, int.TryParse(expiresIn, out expiresInValue) ? expiresInValue : (int?)null, secret);


                var responseData = await userAPI.AttemptSocialAuthentication(requestParams, socialAuthType);
                return responseData;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }


        public async Task<string> ResetPassword(string email)
        {
            try
            {
                var requestParameters = new ResetPasswordRequestData(email);
                var result = await userAPI.ResetPassword(requestParameters);
                // A non-OK status becomes an exception naming the status, so callers only receive
                // the message of an accepted reset.
                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return result.Message;
                }
                else
                {
                    throw new Exception("Invalid response status " + result.Status);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<string> SignOut()
        {
            try
            {
                var userDeviceInfoJson = _secureStorageService.GetValue(Keys.HkDeviceInformation);
                var userDeviceInfo = string.IsNullOrEmpty(userDeviceInfoJson) ? null : JsonConvert.DeserializeObject<PlatformDeviceInfo>(userDeviceInfoJson);
                // With no stored device info, an empty device id is sent.
                var requestData = new SignOutRequestData { DeviceId = userDeviceInfo != null ? userDeviceInfo.DeviceId : "" };

                // Sign-out is authorized with the currently stored token, and this method does not
                // clear it; DeleteAuthDetails removes the local token separately.
                var result = await userAPI.AttemptSignOut(requestData, GetAuthToken());
                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return result.Message;
                }
                else
                {
                    throw new Exception("Invalid response status " + result.Status);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void DeleteAuthDetails()
        {
            _secureStorageService.RemoveValue(Keys.HkAuthToken);
            _secureStorageService.RemoveValue(Keys.HkAuthTokenExpiry);
        }

        public string GetAuthToken()
        {
            return  _secureStorageService.GetValue(Keys.HkAuthToken);
        }

        /// <summary>
        /// True only when both the token and its expiry are non-empty; the expiry text is not
        /// compared with the current time.
        /// </summary>
        public bool HasAuthDetails()
        {
            return _secureStorageService.GetValue(Keys.HkAuthToken).Length > 0 && _secureStorageService.GetValue(Keys.HkAuthTokenExpiry).Length > 0;
        }

        /// <summary>
        /// Writes the two keys that GetAuthToken and HasAuthDetails read back.
        /// </summary>
        public void PersistAuthDetails(string authToken, string expiresOn)
        {
            _secureStorageService.SetValue(Keys.HkAuthToken, authToken);
            _secureStorageService.SetValue(Keys.HkAuthTokenExpiry, expiresOn);
        }
    }
}
