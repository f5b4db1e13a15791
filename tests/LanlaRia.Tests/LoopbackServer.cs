using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using Xunit;

// ApiClient is a process-wide singleton bound to one server URL, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanlaRia.Tests
{
    /// <summary>
    /// A loopback HTTP server on a free port that ApiClient is pointed at before its first use.
    /// Each test sets the reply and reads the request that came in.
    /// </summary>
    internal static class LoopbackServer
    {
        public record Received(string Method, string Path, NameValueCollection Headers, string Body);

        public static string BaseUrl { get; private set; }
        public static Received Last { get; private set; }
        private static Func<string, (int, string)> _reply;

        public static void Reply(int status, string body) => _reply = _ => (status, body);

        public static void Reply(Func<string, (int, string)> reply) => _reply = reply;

        [ModuleInitializer]
        internal static void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            ConfigurationConstants.ApiServerUrl = BaseUrl + "api";
            Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                    Last = new Received(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers, body);
                    var (status, text) = _reply(body);
                    var bytes = Encoding.UTF8.GetBytes(text);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
            });
        }
    }
}
