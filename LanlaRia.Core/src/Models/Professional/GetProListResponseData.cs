/*
 * Page of professionals: the pros list is read through TalbeTosJsonConverter, media comes as a
 * separate list, plus a nextId string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Models.Professional
{
    public class GetProListResponseData
	{
        [JsonProperty(PropertyName = "pros"), JsonConverter(typeof(TalbeTosJsonConverter))]
        public List<GetProfessionalResponseData> Pros { get; set; }

        [JsonProperty(PropertyName = "media")]
        public List<ProMediaData> Media { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
	}
}
