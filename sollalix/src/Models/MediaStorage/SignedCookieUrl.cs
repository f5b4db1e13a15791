/*
 * Holds a media URL plus its cookies and folds them into one URL string, which
 * SignedCookieHttpImageClientHandler later splits back into a Cookie header.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace sollalix.Models.MediaStorage
{
    public class SignedCookieUrl
    {
        [JsonProperty(PropertyName = "url")]
        public string RawUrl { get; set; }

        [JsonIgnore]
        public string Url
        {
            get
            {
                // With no cookies, or a URL already carrying the marker, the raw URL is returned,
                // so the marker is never appended twice.
                if ((Cookies.Count == 0) || RawUrl.Contains("HkCookie"))
                {
                    return RawUrl;
                }

                String cookieString = String.Join("; ", Cookies);
                if (RawUrl.Contains("?"))
                {
                    return RawUrl + "&HkCookie=" + cookieString;
                }
                else
                {
                    return RawUrl + "?HkCookie=" + cookieString;
                }
            }
            set
            {
                RawUrl = value;
            }
        }

        [JsonProperty(PropertyName = "cookies")]
        public List<string> Cookies { get; set; } = new List<string>();
    }
}
