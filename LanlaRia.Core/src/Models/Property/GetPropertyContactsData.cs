/*
 * Page of a property's professional contacts, read from contacts through TalbeTosJsonConverter
 * into the same type used for single professionals, with a nextId string.
 */
using System.Collections.Generic;
using LanlaRia.Core.Utils;
using LanlaRia.Core.Models.Professional;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
    public class GetPropertyContactsData
    {
        [JsonProperty(PropertyName = "contacts"), JsonConverter(typeof(TalbeTosJsonConverter))]
        public List<GetProfessionalResponseData> Contacts { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
    }
}
