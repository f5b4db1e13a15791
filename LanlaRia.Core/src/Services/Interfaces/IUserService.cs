using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for account lifecycle and per-user settings. The two SignUp overloads are told
    /// apart only by their argument type, and each returns a different response type, so a pro and
    /// a consumer sign up through different overloads.
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// Signs the up.
        /// </summary>
        /// <returns>SignUpResponseData object.</returns>
        Task<SignUpResponseData> SignUp(SignUpRequestData signUpRequestData);

        /// <summary>
        /// Signs up the consumer.
        /// </summary>
        /// <returns>SignUpResponseData object.</returns>
        Task<ConsumerSignUpResponseData> SignUp(ConsumerSignUpRequestData signUpRequestData);

        /// <summary>
        /// Gets the consumer's profile.
        /// </summary>
        /// <returns>The user profile.</returns>
        Task<UserProfileData> GetUserProfile();

        /// <summary>
        /// Updates the profile of the logged in user
        /// </summary>
        /// <returns>The user profile.</returns>
        /// <param name="userProfile">User profile.</param>
        Task<DefaultResponseData<UpdateConsumerProfileResponseData>> UpdateUserProfile(UpdateConsumerProfileRequestData userProfile);

        /// <summary>
        /// Registers the device with the service for push notification purposes
        /// </summary>
        /// <returns>The device.</returns>
        /// <param name="deviceInfo">Device info.</param>
        Task<PlatformDeviceInfo> RegisterDevice(PlatformDeviceInfo deviceInfo);

        /// <summary>
        /// Invites a friend / family member to join ElsaRia.
        /// </summary>
        /// <returns>The invite user response data.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<InviteUserResponseData>> ConsumerInvite(InviteUserData data);

        /// <summary>
        /// Resends the consumer invite to the email contained in the data.
        /// </summary>
        /// <returns>The consumer invite.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<InviteUserResponseData>> ResendConsumerInvite(InviteUserData data);

        /// <summary>
        /// Changes the password for a user
        /// </summary>
        /// <returns>The password.</returns>
        /// <param name="data">Data.</param>
        Task<string> ChangePassword(ChangePasswordRequestData data);

        /// <summary>
        /// Changes the employee status of a pro
        /// </summary>
        /// <returns>The employee status.</returns>
        /// <param name="data">Data.</param>
        Task<object> UpdateEmployee(EmployeeUpdateRequestData data);

        /// <summary>
        /// Gets the user preferences.
        /// </summary>
        /// <returns>The user preferences.</returns>
        /// <param name="userId">User identifier.</param>
        Task<UserPreferencesData> GetUserPreferences(string userId);

        /// <summary>
        /// Updates the user preferences
        /// </summary>
        /// <returns>The user preferences.</returns>
        /// <param name="data">Data.</param>
        Task<UserPreferencesResponseData> UpdateUserPreferences(UserPreferencesData data);

        /// <summary>
        /// Gets the user identifier for consumer.
        /// </summary>
        /// <returns>The user identifier for consumer.</returns>
        /// <param name="invoiceId">Invoice identifier.</param>
        Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForConsumer(string invoiceId);

        /// <summary>
        /// Gets the user identifier for pro given the invoice id.
        /// </summary>
        /// <returns>The user identifier for pro.</returns>
        /// <param name="invoiceId">Invoice identifier.</param>
        Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForPro(string invoiceId);
    }
}
