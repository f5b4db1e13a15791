/*
 * Reply giving a user id read from "userId".
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class GetUserIdResponseData
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
