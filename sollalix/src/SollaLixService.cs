/*
 * Client for the chat server and for media uploads. Each chat method builds a request model, calls
 * the Refit-generated IChatAPI and throws on any status other than "ok". PerformUploadAsync PUTs
 * raw bytes through one shared HttpClient, whose handler moves a HkCookie query marker, as built
 * by SignedCookieUrl.Url, into a Cookie header before the request is sent.
 */
using LanlaRia.Core.Models.MediaStorage;
using sollalix.Models;
using sollalix.Models.MediaStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Refit;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace sollalix
{
    public class SollaLixService
    {
        private IChatAPI chatApi;

        public SollaLixService(string apiServerUrl)
        {
            // The Newtonsoft serializer is needed so the models' JsonProperty names are used on
            // the wire.
            chatApi = RestService.For<IChatAPI>(apiServerUrl, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        public async Task<ChatResponse> GetChat(string authToken, string fromUserId, string toUserId, bool createIfNotExist = true)
        {
            try
            {
                ChatRequestData data = new ChatRequestData() { FromUserId = fromUserId, ToUserId = toUserId, CreateIfNotExist = createIfNotExist };
                var resp = await chatApi.CreateOrRetrieveChat(authToken, data);
                // The comparison is exact and case-sensitive; a status of "error" becomes the
                // exception text "Invalid response status error".
                if (resp.Status == "ok")
                {
                    return resp.Message.Message;
                } else
                {
                    throw new Exception("Invalid response status " + resp.Status);
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public async Task<bool> DeleteChatRequestData(string authToken, string fromUserId, string toUserId)
        {
            try
            {
                ChatDeleteRequestData data = new ChatDeleteRequestData() { FromUserId = fromUserId, ToUserId = toUserId };
                var resp = await chatApi.DeleteChat(authToken, data);
                if (resp.Status == "ok")
                {
                    // Success is reported only as true; failure never returns false but throws.
                    return true;
                }
                else
                {
                    throw new Exception("Invalid response status " + resp.Status);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> SendOfflineMessage(string authToken, string fromUserId, string toUserId, string chatConversationId, string message)
        {
            try
            {
                ChatOfflineMessageRequestData data = new ChatOfflineMessageRequestData() { FromUserId = fromUserId, ToUserId = toUserId, ChatConversationId = chatConversationId, Message = message};
                var resp = await chatApi.SendOfflineMessage(authToken, data);
                if (resp.Status == "ok")
                {
                    return true;
                }
                else
                {
                    throw new Exception("Invalid response status " + resp.Status);
                }
            } catch (Exception ex)
            {
                throw ex;
            }
        }

        public UploadUrlRequestData GetUniqueUploadUrlRequestDataFor(string contentType)
        {
            // A new GUID per call gives each upload request a distinct RequestId; the content type
            // is passed through as given.
            return new UploadUrlRequestData()
            {
                ContentType = contentType,
                RequestId = System.Guid.NewGuid().ToString(),
            };
        }

        public async Task PerformUploadAsync(string url, string contentType, byte[] bytes)
        {
            String error = null;
            try
            {
                ByteArrayContent byteContent = new ByteArrayContent(bytes);
                // Parse throws on a malformed content type, and that exception is caught below and
                // reported by its message.
                byteContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(contentType);
                HttpResponseMessage response = await client.PutAsync(url, byteContent);
                if (response.IsSuccessStatusCode)
                {
                    return;
                }

                // E.g. a 403 reply gives "Forbidden : " followed by the server's reason phrase.
                error = response.StatusCode.ToString() + " : " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            // Reached only on failure, since success returns early; the caller gets a plain
            // Exception holding only the text.
            if (error != null)
            {
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Static, so every service instance shares one client and the same cookie-marker handler.
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new SignedCookieHttpImageClientHandler());

        /// <summary>
        /// Errors pass straight through, and the returned Status is not checked here, unlike the
        /// chat calls.
        /// </summary>
        public async Task<SignedUrlResponseDataMessage> RequestImageUploadURLAsync(UploadUrlRequestData data, string authToken)
        {
            try
            {
                return await chatApi.RequestImageUploadURL(data, authToken);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<SignedUrlResponseDataMessage> RequestVideUploadURLAsync(UploadUrlRequestData data, string authToken)
        {
            try
            {
                return await chatApi.RequestVideoUploadURL(data, authToken);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }

    /// <summary>
    /// Lets a URL carry its cookies: cuts a HkCookie marker and everything after it off the request
    /// URI and sends that text as the Cookie header.
    /// </summary>
    public class SignedCookieHttpImageClientHandler : HttpClientHandler
    {
        public SignedCookieHttpImageClientHandler()
        {
            // Turns off the handler's own cookie container so the Cookie header added in
            // MassageRequestIfNeeded goes out as given.
            UseCookies = false;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            System.Threading.CancellationToken cancellationToken)
        {
            // The '&' form is tried first; once it is stripped the '?' form can no longer match,
            // so a URL from SignedCookieUrl.Url gets one Cookie header.
            MassageRequestIfNeeded(request, "&HkCookie=");
            MassageRequestIfNeeded(request, "?HkCookie=");

            return base.SendAsync(request, cancellationToken);
        }

        private void MassageRequestIfNeeded(HttpRequestMessage request, string cookieString)
        {
            // AbsoluteUri is percent-escaped, hence the unescape below; e.g.
            // ".../a?x=1&HkCookie=k=v;%20m=n" yields URI ".../a?x=1" and Cookie "k=v; m=n".
            var URL = request.RequestUri.AbsoluteUri;
            if (URL.Contains(cookieString))
            {
                // Everything after the first marker, including any later query parameters, becomes
                // cookie text.
                int index = URL.IndexOf(cookieString, StringComparison.CurrentCulture);

                String cookieContent = Uri.UnescapeDataString(URL.Substring(index + cookieString.Length));
                URL = URL.Substring(0, index);
                request.RequestUri = new System.Uri(URL);
                request.Headers.Add("Cookie", cookieContent);

                // Uploads from PerformUploadAsync are PUTs, so only they get the ACL header
                // granting the bucket owner full control.
                if (request.Method.Equals(HttpMethod.Put))
                {
                    request.Headers.Add("x-amz-acl", "bucket-owner-full-control");
                }

            }
        }
    }


}
