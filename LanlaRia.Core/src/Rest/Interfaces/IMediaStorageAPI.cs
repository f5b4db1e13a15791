/*
 * Declares the calls that ask the server for upload URLs: one each for an avatar, a home image and
 * a home video. Each sends an UploadUrlRequestData body with the token in the X-Auth-Token header
 * and gets SignedUrlResponseData back.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IMediaStorageAPI
    {
        /// <summary>
        /// Here the body comes before the header parameter; Refit binds parameters by their
        /// attributes, not their position.
        /// </summary>
        [Post("/v1/user/profile/avatar")]
        Task<DefaultResponseData<SignedUrlResponseData>> RequestAvatarUploadURL([Body]UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken);

        [Post("/v1/user/home/image")]
        Task<DefaultResponseData<SignedUrlResponseData>> RequestImageUploadURL([Body]UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken);

        [Post("/v1/user/home/video")]
        Task<DefaultResponseData<SignedUrlResponseData>> RequestVideoUploadURL([Body]UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken);
    }
}
