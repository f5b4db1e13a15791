/*
 * Holds an account purpose read from JSON "description"; ToString returns that text, or null if it
 * is absent.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class AccountPurposeType
    {
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
