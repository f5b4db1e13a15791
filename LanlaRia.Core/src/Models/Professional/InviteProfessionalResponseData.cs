/*
 * Reply to an invite: the invited professional record, the admin employee tied to it, and an isNew
 * value.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class InviteProfessionalResponseData
    {
        /// <summary>
        /// isNew arrives as a string, not a bool, so test its text.
        /// </summary>
        [JsonProperty(PropertyName = "isNew")]
        public string IsNewPro { get; set; }

        [JsonProperty(PropertyName = "invite")]
        public ProfessionalData Invite { get; set; }

        [JsonProperty(PropertyName = "employee")]
        public AdminEmployeeData Employee { get; set; }
    }
}
