using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LanlaRia.Core.Models.User
{
    public partial class ErrorResponse
    {
        /// <summary>
        /// The messages of each field when ErrorObject is a JSON object such as
        /// {"email":["bad email"]}; empty for a plain string or no error.
        /// </summary>
        public Dictionary<string, string[]> GetFieldErrors()
        {
            var result = new Dictionary<string, string[]>();
            if (ErrorObject is JObject fields)
            {
                foreach (var field in fields)
                {
                    result[field.Key] = field.Value is JArray messages ? messages.ToObject<string[]>() : new[] { field.Value.ToString() };
                }
            }
            return result;
        }
    }
}
