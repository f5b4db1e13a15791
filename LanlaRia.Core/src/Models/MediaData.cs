/*
 * Abstract base for a media item. Signed URLs, creator, external id and media type come from JSON,
 * while raw bytes, a placeholder and a create-or-load flag stay client-side through JsonIgnore.
 * Subclasses supply Id and its mapping.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public abstract class MediaData
    {
        [JsonProperty("media")]
        public SignedResourceUrl Media { get; set; } = new SignedResourceUrl();

        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty("created")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }

        [JsonProperty("externalId")]
        public string ExternalId { get; set; }

        [JsonProperty("mediaType")]
        public string MediaType { get; set; }

        [JsonIgnore]
        public string PlaceHolder { get; set; }

        [JsonIgnore]
        public byte[] MediaBytes { get; set; }

        /// <summary>
        /// Each call of the returned delegate wraps MediaBytes in a new MemoryStream and completes
        /// at once; the token is not used.
        /// </summary>
        [JsonIgnore]
        public Func<CancellationToken, Task<Stream>> ImageStream =>
            ct => Task.FromResult((Stream)new MemoryStream(MediaBytes));

        /// <summary>
        /// Both checks lower-case MediaType and test its prefix, so "Video/mp4" counts as video;
        /// MediaType must be set before either is read.
        /// </summary>
        public bool IsVideo => this.MediaType.ToLower().StartsWith("video");

        public bool IsImage => this.MediaType.ToLower().StartsWith("image");

        [JsonIgnore]
        public MediaDataMethod MediaMethod { get; set; } = MediaDataMethod.LOAD;

        protected MediaData() { }

        public abstract string Id { get; set; }

        public enum MediaDataMethod
        {
            CREATE,
            LOAD
        }
    }
}
