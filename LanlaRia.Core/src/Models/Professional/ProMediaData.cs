/*
 * Media item belonging to a pro, extending MediaData; the overridden Id maps to the proMediaId key
 * and a business type is added.
 */
using System;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Professional
{
    public class ProMediaData : MediaData
    {
        [JsonProperty(PropertyName = "proMediaId")]
        public override string Id { get; set; }

        [JsonProperty(PropertyName = "businessType")]
        public String BusinessType { get; set; }

    }
}
