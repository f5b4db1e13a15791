/*
 * Family contacts of a property, each a consumer profile, read from the consumers key.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.User;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
    public class GetFamilyContactsData
    {
        [JsonProperty(PropertyName = "consumers")]
        public List<ConsumerProfileData> Contacts { get; set; }
    }
}
