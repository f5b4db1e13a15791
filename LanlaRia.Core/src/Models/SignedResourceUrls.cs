/*
 * Describes a stored resource by signed URLs for full size and thumbnail, each paired with its
 * cookies, plus an id and a share link; SignedCookieUrl.Url folds the cookies into the URL.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class SignedResourceUrl
    {
        [JsonProperty(PropertyName = "url")]
        public SignedCookieUrl Url { get; set; } = new SignedCookieUrl();

        [JsonProperty(PropertyName = "thumbnailUrl")]
        public SignedCookieUrl ThumbnailUrl { get; set; } = new SignedCookieUrl();

        [JsonProperty(PropertyName = "id")]
        public string ExternalId { get; set; }

        [JsonProperty(PropertyName = "shareUrl")]
        public string ShareUrl { get; set; }
    }

    public class SignedCookieUrl
    {
        [JsonProperty(PropertyName = "cookies")]
        public List<string> Cookies { get; set; } = new List<string>();

        [JsonProperty(PropertyName = "url")]
        public string RawUrl { get; set; }

        [JsonIgnore]
        public string Url
        {
            get
            {
                // The URL is returned unchanged when there are no cookies or it already has an
                // HkCookie parameter, so a value read and set back is not suffixed twice. Example:
                // "a.jpg" with cookies "k=1" and "s=2" gives "a.jpg?HkCookie=k=1; s=2", and
                // "a.jpg?w=9" gets "&" as the separator instead.
                if (Cookies.Count == 0 || RawUrl.Contains("HkCookie"))
                {
                    return RawUrl;
                }

                var cookieString = string.Join("; ", Cookies);
                if (RawUrl.Contains("?"))
                {
                    return $"{RawUrl}&HkCookie={cookieString}";
                }

                return $"{RawUrl}?HkCookie={cookieString}";
            }
            set => RawUrl = value;
        }
    }
}
