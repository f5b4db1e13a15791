/*
 * Reads the consumer's unread quote count from "unreadQuotes", which is 0 when absent.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class GetConsumerUnreadQuoteCountResponseData
    {
        [JsonProperty("unreadQuotes")]
        public int unreadQuotes { get; set; }
    }
}
