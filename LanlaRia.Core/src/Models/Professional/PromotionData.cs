/*
 * A promotion title and description, carried as ProfessionalData.Promotion.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class PromotionData
    {

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
