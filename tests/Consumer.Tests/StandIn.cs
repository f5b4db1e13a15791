using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LanlaRia.Core.Constants;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Xunit;

// ApiClient is a process-wide singleton bound to one server URL, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Consumer.Tests
{
    /// <summary>
    /// The API stand-in, started in-process on a free port before ApiClient's first use. A test can
    /// have the next request answered with a reply of its own (HTTP 200) instead of the stand-in's.
    /// </summary>
    internal static class StandIn
    {
        private static string _reply;

        public static void ReplyOnce(string body) => _reply = body;

        [ModuleInitializer]
        internal static void Start()
        {
            var app = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.Use(async (context, next) =>
            {
                var reply = Interlocked.Exchange(ref _reply, null);
                if (reply == null)
                {
                    await next();
                    return;
                }
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(reply);
            });
            app.StartAsync().GetAwaiter().GetResult();
            ConfigurationConstants.ApiServerUrl = app.Urls.First() + "/api";
        }
    }
}
