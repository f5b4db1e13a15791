/*
 * Password reset request carrying only an email, which is set through the single constructor.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class ResetPasswordRequestData
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        public ResetPasswordRequestData(string email)
        {
            this.Email = email;
        }
    }
}
