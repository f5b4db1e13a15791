/*
 * Maps a reply whose "result" key gives a yes/no outcome, which reads as false if the key is
 * absent.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class DeleteQuoteResponseData
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
    }
}
