/*
 * Stands in for the media storage REST interface without any network traffic. Each of its three
 * upload-URL requests ignores its request body and auth token, waits one second, and then returns
 * whatever Json.NET parses from a literal string. Callers can therefore run against it through the
 * IMediaStorageAPI interface.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    public class MockMediaStorageAPI : IMediaStorageAPI
    {
        public MockMediaStorageAPI()
        {
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestAvatarUploadURL(
            [Body] UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken)
        {
            // The awaited one-second delay makes the returned task finish about a second after the
            // call rather than already completed. Every method in these mock classes follows the
            // same pattern.
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<SignedUrlResponseData>>("");
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestImageUploadURL(
            [Body] UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<SignedUrlResponseData>>("");
        }

        public async Task<DefaultResponseData<SignedUrlResponseData>> RequestVideoUploadURL(
            [Body] UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<SignedUrlResponseData>>("");
        }
    }
}
