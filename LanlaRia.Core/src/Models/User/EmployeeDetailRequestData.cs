/*
 * Employee names, email and user id, sent inside EmployeeUpdateRequestData under "employee"; unset
 * fields serialize as null.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class EmployeeDetailRequestData
    {
        [JsonProperty("firstName")]
        public string FirstName { set; get; }

        [JsonProperty("lastName")]
        public string LastName { set; get; }

        [JsonProperty("email")]
        public string Email { set; get; }

        [JsonProperty("userId")]
        public string UserId { set; get; }
    }
}
