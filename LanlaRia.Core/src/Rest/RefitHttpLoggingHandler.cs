using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;

namespace LanlaRia.Core.Rest
{
    /// <summary>
    /// Writes each request and its response status to the console when EnableHttpLogging is on.
    /// </summary>
    public class RefitHttpLoggingHandler : DelegatingHandler
    {
        public RefitHttpLoggingHandler(HttpMessageHandler innerHandler = null)
            : base(innerHandler ?? new HttpClientHandler())
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Not back on the caller's (UI) thread: a caller may wait there for the call to end.
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (ConfigurationConstants.EnableHttpLogging)
            {
                Console.WriteLine($"HTTP {request.Method} {request.RequestUri} -> {(int)response.StatusCode}");
            }
            return response;
        }
    }
}
