/*
 * Declares the account endpoints as a Refit interface: sign-in, sign-up, password, profile,
 * device, invite, employee, preference and user-id calls. Sign-in, both sign-ups, password reset
 * and social authentication send no X-Auth-Token header, while the rest send one. Several calls
 * return their own response type rather than DefaultResponseData, so callers unwrap the result
 * differently per method.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
	[Headers("User-Agent: :request:")]
	public interface IUserAPI
	{
		/// <summary>
		/// Returns LoginResponseData directly, the same type GetUserProfile returns.
		/// </summary>
		[Post("/v1/user/signin")]
		Task<LoginResponseData> AttemptLoginAsync([Body]LoginRequestData data);

		[Post("/v1/password/resetlink")]
		Task<DefaultResponseData<string>> ResetPassword([Body]ResetPasswordRequestData data);

		[Post("/v1/password/change")]
		Task<DefaultResponseData<string>> ChangePassword([Header("X-Auth-Token")] string authToken, [Body]ChangePasswordRequestData data);

		[Put("/v1/pro/signup")]
		Task<SignUpResponseData> Signup([Body]SignUpRequestData data);

		[Put("/v1/consumer/signup")]
		Task<ConsumerSignUpResponseData> ConsumerSignup([Body]ConsumerSignUpRequestData data);

		/// <summary>
		/// Sends a body with a DELETE request, and takes the body first and the token header
		/// second, the reverse of the other methods here.
		/// </summary>
		[Delete("/v1/user/signOut")]
		Task<DefaultResponseData<string>> AttemptSignOut([Body]SignOutRequestData data, [Header("X-Auth-Token")] string authToken);

		/// <summary>
		/// socialAuthType fills the last route segment, so one method covers each social auth type
		/// by its value.
		/// </summary>
		[Post("/v1/user/authenticate/{socialAuthType}")]
		Task<SocialAuthResponseData> AttemptSocialAuthentication([Body] SocialAuthData data, string socialAuthType);

		[Get("/v1/user")]
		Task<LoginResponseData> GetUserProfile([Header("X-Auth-Token")] string authToken);

		[Post("/v1/consumer/update")]
		Task<DefaultResponseData<UpdateConsumerProfileResponseData>> UpdateUserProfile([Header("X-Auth-Token")] string authToken, [Body] UpdateConsumerProfileRequestData userProfile);

		[Put("/v1/user/device/register")]
		Task<SavePlatformDeviceInfoResponseData> RegisterDevice([Header("X-Auth-Token")] string authToken, [Body]PlatformDeviceInfo data);

		/// <summary>
		/// Invite and resend post the same InviteUserData body with a propertyId route value; only
		/// the path differs.
		/// </summary>
		[Post("/v1/consumer/invite/{propertyId}")]
		Task<DefaultResponseData<InviteUserResponseData>> ConsumerInvite([Header("X-Auth-Token")] string authToken, [Body]InviteUserData data, string propertyId);

		[Post("/v1/consumer/invite/resend/{propertyId}")]
		Task<DefaultResponseData<InviteUserResponseData>> ResendConsumerInvite([Header("X-Auth-Token")] string authToken, [Body]InviteUserData data, string propertyId);

		[Post("/v1/employee/updateEmployee")]
		Task<DefaultResponseData<object>> UpdateEmployee([Header("X-Auth-Token")] string authToken, [Body] EmployeeUpdateRequestData data);

		[Get("/v1/user/preferences/{userId}")]
		Task<UserPreferencesResponseData> GetUserPreferences([Header("X-Auth-Token")] string authToken, string userId);

		[Post("/v1/user/preferences")]
		Task<DefaultResponseData<UserPreferencesResponseData>> UpdateUserPreferences([Header("X-Auth-Token")] string authToken, [Body] UserPreferencesData data);

		/// <summary>
		/// Apart from the id name, the literal false and true segments are all that tell these two
		/// routes apart, selecting the consumer or the pro lookup.
		/// </summary>
		[Get("/v1/user/getuserid/false/{consumerId}")]
		Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForConsumer([Header("X-Auth-Token")] string authToken, string consumerId);

		[Get("/v1/user/getuserid/true/{proId}")]
		Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForPro([Header("X-Auth-Token")] string authToken, string proId);

	}
}
