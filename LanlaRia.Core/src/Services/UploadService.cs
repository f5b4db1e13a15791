using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    /// <summary>
    /// The upload part of sollalix's SollaLixService on the media storage API: ask for a signed
    /// URL with the stored token, then PUT the bytes to it.
    /// </summary>
    public class UploadService : IUploadService
    {
        private const string CookieMarker = "HkCookie=";

        /// <summary>
        /// Cookies are off so that only the Cookie header set from the signed URL is sent.
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });

        private readonly IMediaStorageAPI mediaStorageAPI;
        private readonly IAuthenticationService _authenticationService;

        public UploadService(IAuthenticationService authenticationService)
        {
            mediaStorageAPI = ApiClient.Instance.MediaStorageApi();
            _authenticationService = authenticationService;
        }

        public UploadUrlRequestData GetUniqueUploadUrlRequestDataFor(string contentType)
        {
            return new UploadUrlRequestData()
            {
                ContentType = contentType,
                RequestId = Guid.NewGuid().ToString(),
            };
        }

        /// <summary>
        /// The cookies that SignedCookieUrl.Url appends after the HkCookie marker (always last) go
        /// into a Cookie header, and the URL is cut back to what it was before.
        /// </summary>
        public async Task PerformUploadAsync(string url, string contentType, byte[] bytes)
        {
            String error = null;
            try
            {
                ByteArrayContent byteContent = new ByteArrayContent(bytes);
                byteContent.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                var request = new HttpRequestMessage(HttpMethod.Put, url) { Content = byteContent };
                int index = url.IndexOf(CookieMarker, StringComparison.Ordinal);
                if (index > 0)
                {
                    request.RequestUri = new Uri(url.Substring(0, index - 1));
                    request.Headers.Add("Cookie", Uri.UnescapeDataString(url.Substring(index + CookieMarker.Length)));
                    request.Headers.Add("x-amz-acl", "bucket-owner-full-control");
                }
                HttpResponseMessage response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return;
                }

                error = response.StatusCode.ToString() + " : " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            throw new Exception(error);
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestAvatarUploadURLAsync(UploadUrlRequestData data)
        {
            return await mediaStorageAPI.RequestAvatarUploadURL(data, _authenticationService.GetAuthToken());
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestImageUploadURLAsync(UploadUrlRequestData data)
        {
            return await mediaStorageAPI.RequestImageUploadURL(data, _authenticationService.GetAuthToken());
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestVideUploadURLAsync(UploadUrlRequestData data)
        {
            return await mediaStorageAPI.RequestVideoUploadURL(data, _authenticationService.GetAuthToken());
        }
    }
}
