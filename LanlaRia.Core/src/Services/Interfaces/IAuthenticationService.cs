/*
 * Contract for signing in, social sign-in, password reset and sign-out, and for keeping an auth
 * token with its expiry that PersistAuthDetails takes and the other token members read or remove.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models.User;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IAuthenticationService
	{
		Task<LoginResponseData> AuthenticateAsync(string userName, string password);

		Task<SocialAuthResponseData> AuthenticateSocialAsync(string socialAuthType, string token, string expiresIn, string secret = "");

		Task<string> ResetPassword(string email);

		void PersistAuthDetails(string authToken, string expiresOn);

		void DeleteAuthDetails();

		bool HasAuthDetails();

		string GetAuthToken();
		Task<string> SignOut();
	}
}
