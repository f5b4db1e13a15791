/*
 * Pairs a quote with its task. Both start as empty objects, so missing keys still leave non-null
 * members.
 */
namespace LanlaRia.Core.Models.Quotes
{
    using Newtonsoft.Json;

    public class ElsaRiaQuote
    {
        [JsonProperty(PropertyName = "quote")]
        public Quote Quote { get; set; } = new Quote();

        [JsonProperty(PropertyName = "task")]
        public Tasks.ElsaRiaTask Task { get; set; } = new Tasks.ElsaRiaTask();
    }
}
