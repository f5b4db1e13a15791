/*
 * Request body for a user's transactions between two dates, both written through
 * ElsaRiaDateTimeConverter.
 */
using System;
using Newtonsoft.Json;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Models.Payment
{
    public class GetTransactionHistoryRequestData
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date is still sent, as default(DateTime), rather than left
        /// out.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "fromDate")]
        public DateTime FromDate { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "toDate")]
        public DateTime ToDate { get; set; }
    }
}
