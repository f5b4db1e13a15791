/*
 * Saves the chosen time for a quote; unlike Quote's nullable times, SelectedTime is a plain
 * DateTime, so it always has a value.
 */
using System;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class SaveQuoteSelectedTimeRequest
    {
        [JsonProperty("quoteId")]
        public string QuoteId { get; set; }

        [JsonProperty(PropertyName = "selectedTime"), JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime SelectedTime { get; set; }
    }
}
