using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Upload is a two-step flow. First request a signed URL for the kind of media being uploaded,
    /// using data built by GetUniqueUploadUrlRequestDataFor. Then send the bytes to that URL with
    /// PerformUploadAsync, passing the same content type the URL was requested for.
    /// </summary>
    public interface IUploadService
    {
        /// <summary>
        /// Gets the upload URL request data with a unique key value
        /// </summary>
        /// <returns>The unique upload URL request data.</returns>
        /// <param name="contentType">Content type</param>
        UploadUrlRequestData GetUniqueUploadUrlRequestDataFor(string contentType);

        /// <summary>
        /// Performs the upload.
        /// </summary>
        /// <returns>The upload async.</returns>
        Task PerformUploadAsync(string url, string contentType, byte[] bytes);

        /// <summary>
        /// Requests an upload URL for the property avatar
        /// </summary>
        /// <returns>The property avatar URL in async.</returns>
        /// <param name="data">Data containing file name and file type in body</param>
        Task<DefaultResponseData<SignedUrlResponseData>> RequestAvatarUploadURLAsync(UploadUrlRequestData data);

        /// <summary>
        /// Gets the task image for the ask.
        /// </summary>
        /// <returns>The task image URL in async.</returns>
        Task<DefaultResponseData<SignedUrlResponseData>> RequestImageUploadURLAsync(UploadUrlRequestData data);

        /// <summary>
        /// Gets the video upload url.
        /// </summary>
        /// <returns>The video upload URL.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<SignedUrlResponseData>> RequestVideUploadURLAsync(UploadUrlRequestData data);
    }
}
