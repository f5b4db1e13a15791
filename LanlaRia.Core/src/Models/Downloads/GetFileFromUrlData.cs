using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Downloads
{
    /// <summary>
    /// Class to hold information about a media file at a specific URL
    /// </summary>
    public class GetFileFromUrlData
    {
        public GetFileFromUrlData(string url, int size, byte[] bytes)
        {
            Url = url;
            Size = size;
            Data = bytes;
        }

        /// <summary>
        /// The URL of the media file
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }
        
        /// <summary>
        /// The size of the media file in bytes
        /// </summary>
        [JsonProperty(PropertyName = "size")]
        public int Size { get; set; }
        
        /// <summary>
        /// The bytes of the media file
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public byte[] Data { get; set; }

        public override string ToString()
        {
            // Data is formatted with its type name, not its bytes.
            return $"{Url} => {Size} => {Data}";
        }
    }
}
