/*
 * Declares the chat server's HTTP endpoints as a Refit interface, which SollaLixService turns into
 * a live client. Each call posts a JSON body and passes the caller's token in the X-Auth-Token
 * header.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models.MediaStorage;
using sollalix.Models;
using sollalix.Models.MediaStorage;
using Refit;

namespace sollalix
{
    [Headers("User-Agent: :request:")]
    public interface IChatAPI
    {
        [Post("/chat/conversation/get")]
        Task<ChatResponseMessageData> CreateOrRetrieveChat([Header("X-Auth-Token")] string authToken, [Body] ChatRequestData data);

        [Post("/chat/conversation/remove")]
        Task<ChatResponseMessageData> DeleteChat([Header("X-Auth-Token")] string authToken, [Body] ChatDeleteRequestData data);

        [Post("/chat/message/sendoffline")]
        Task<ChatOfflineResponseMessageData> SendOfflineMessage([Header("X-Auth-Token")] string authToken, [Body] ChatOfflineMessageRequestData data);


        /// <summary>
        /// Unlike the conversation calls, the upload-URL calls take the body first and the token
        /// second.
        /// </summary>
        [Post("/chat/image/upload")]
        Task<SignedUrlResponseDataMessage> RequestImageUploadURL([Body] UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken);


        [Post("/chat/video/upload")]
        Task<SignedUrlResponseDataMessage> RequestVideoUploadURL([Body] UploadUrlRequestData data, [Header("X-Auth-Token")] string authToken);
    }
}
