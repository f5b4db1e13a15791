using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services
{
    /// <summary>
    /// The user API calls that AuthenticationService does not make. Sign-ups come back whatever
    /// their status (a pro's OK sign-up keeps its token, as a sign-in does: plan choice follows);
    /// every other call sends the stored token and throws on a non-OK status.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly IUserAPI userAPI;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISecureStorageService _secureStorageService;

        public UserService(IAuthenticationService authenticationService, ISecureStorageService secureStorageService)
        {
            userAPI = ApiClient.Instance.UserApi();
            _authenticationService = authenticationService;
            _secureStorageService = secureStorageService;
        }

        public async Task<SignUpResponseData> SignUp(SignUpRequestData signUpRequestData)
        {
            var result = await userAPI.Signup(signUpRequestData);
            if (result.Status == Constants.ResponseStatus.STATUS_OK)
            {
                _authenticationService.PersistAuthDetails(result.Message.AuthInfo.AuthToken, result.Message.AuthInfo.ExpiresOn.ToString());
            }
            return result;
        }

        public async Task<ConsumerSignUpResponseData> SignUp(ConsumerSignUpRequestData signUpRequestData)
        {
            return await userAPI.ConsumerSignup(signUpRequestData);
        }

        public async Task<UserProfileData> GetUserProfile()
        {
            var result = await userAPI.GetUserProfile(_authenticationService.GetAuthToken());
            ApiUtils.CheckStatus(result.Status);
            return result.Message.UserProfile;
        }

        public async Task<DefaultResponseData<UpdateConsumerProfileResponseData>> UpdateUserProfile(UpdateConsumerProfileRequestData userProfile)
        {
            return ApiUtils.CheckStatus(await userAPI.UpdateUserProfile(_authenticationService.GetAuthToken(), userProfile));
        }

        public async Task<PlatformDeviceInfo> RegisterDevice(PlatformDeviceInfo deviceInfo)
        {
            var result = await userAPI.RegisterDevice(_authenticationService.GetAuthToken(), deviceInfo);
            ApiUtils.CheckStatus(result.Status);
            return result.Message.Device;
        }

        /// <summary>
        /// The invite goes to the signed-in consumer's property.
        /// </summary>
        public async Task<DefaultResponseData<InviteUserResponseData>> ConsumerInvite(InviteUserData data)
        {
            return ApiUtils.CheckStatus(await userAPI.ConsumerInvite(_authenticationService.GetAuthToken(), data, _secureStorageService.GetValue(Keys.ConsumerProperty)));
        }

        public async Task<DefaultResponseData<InviteUserResponseData>> ResendConsumerInvite(InviteUserData data)
        {
            return ApiUtils.CheckStatus(await userAPI.ResendConsumerInvite(_authenticationService.GetAuthToken(), data, _secureStorageService.GetValue(Keys.ConsumerProperty)));
        }

        public async Task<string> ChangePassword(ChangePasswordRequestData data)
        {
            return ApiUtils.CheckStatus(await userAPI.ChangePassword(_authenticationService.GetAuthToken(), data)).Message;
        }

        public async Task<object> UpdateEmployee(EmployeeUpdateRequestData data)
        {
            return ApiUtils.CheckStatus(await userAPI.UpdateEmployee(_authenticationService.GetAuthToken(), data)).Message;
        }

        public async Task<UserPreferencesData> GetUserPreferences(string userId)
        {
            var result = await userAPI.GetUserPreferences(_authenticationService.GetAuthToken(), userId);
            ApiUtils.CheckStatus(result.Status);
            return result.Message.UserPreferences;
        }

        public async Task<UserPreferencesResponseData> UpdateUserPreferences(UserPreferencesData data)
        {
            return ApiUtils.CheckStatus(await userAPI.UpdateUserPreferences(_authenticationService.GetAuthToken(), data)).Message;
        }

        public async Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForConsumer(string invoiceId)
        {
            return ApiUtils.CheckStatus(await userAPI.GetUserIdForConsumer(_authenticationService.GetAuthToken(), invoiceId));
        }

        public async Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForPro(string invoiceId)
        {
            return ApiUtils.CheckStatus(await userAPI.GetUserIdForPro(_authenticationService.GetAuthToken(), invoiceId));
        }
    }
}
