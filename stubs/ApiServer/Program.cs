// Stand-in for the app's backend (not served here): an ASP.NET Core minimal-API server that keeps
// everything in memory and answers the Refit interfaces of LanlaRia.Core and sollalix.
// Start: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using LanlaRia.Core.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ApiServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// The server with its routes and a freshly seeded store; the caller starts and stops it.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            // One request at a time: the store is plain collections.
            var gate = new SemaphoreSlim(1);
            app.Use(async (ctx, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    await next();
                }
                finally
                {
                    gate.Release();
                }
            });
            new Api(app, new Store()).MapAll();
            return app;
        }
    }

    /// <summary>
    /// An answer in the error shape that ErrorResponse reads: {"status":"fail","error":...}.
    /// </summary>
    public class ApiError : Exception
    {
        public int Code { get; }
        public object Error { get; }

        public ApiError(int code, object error) : base(error.ToString())
        {
            Code = code;
            Error = error;
        }
    }

    /// <summary>
    /// One request: its body, route values and the account its X-Auth-Token names.
    /// </summary>
    public class Req
    {
        public HttpContext Ctx { get; }
        public string Text { get; }
        public Account User { get; }

        public Req(HttpContext ctx, string text, Account user)
        {
            Ctx = ctx;
            Text = text;
            User = user;
        }

        public T Body<T>() => JsonConvert.DeserializeObject<T>(Text, Api.Settings) ?? throw Store.Fail(400, "com.elsaria.field.required");

        public string this[string key] => Ctx.Request.RouteValues[key]?.ToString();

        public string Token => Ctx.Request.Headers["X-Auth-Token"];

        public string Base => $"{Ctx.Request.Scheme}://{Ctx.Request.Host}";
    }

    public partial class Api
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new WritableOnlyResolver() };

        private readonly WebApplication _app;
        private readonly Store _s;

        public Api(WebApplication app, Store store)
        {
            _app = app;
            _s = store;
        }

        public void MapAll()
        {
            MapAccount();
            MapPro();
            MapConsumer();
        }

        /// <summary>
        /// Maps "VERB /path" under /api/v1; the handler's result is the message of the ok envelope, or
        /// the bytes of a PDF.
        /// </summary>
        private void Map(string route, Func<Req, object> handler, bool auth = true)
        {
            var parts = route.Split(' ');
            _app.MapMethods("/api/v1" + parts[1], new[] { parts[0] }, async (HttpContext ctx) =>
            {
                var req = new Req(ctx, await new StreamReader(ctx.Request.Body).ReadToEndAsync(), _s.UserFor(ctx.Request.Headers["X-Auth-Token"]));
                try
                {
                    if (auth && req.User == null)
                    {
                        throw Store.Fail(401, "com.elsaria.auth.failed");
                    }
                    var result = handler(req);
                    return result is byte[] pdf ? Results.Bytes(pdf, "application/pdf") : Json(200, new { status = "ok", message = result });
                }
                catch (ApiError e)
                {
                    return Json(e.Code, new { status = "fail", error = e.Error });
                }
                catch (JsonException e)
                {
                    return Json(400, new { status = "fail", error = e.Message });
                }
            });
        }

        private static IResult Json(int code, object body) =>
            Results.Content(JsonConvert.SerializeObject(body, Settings), "application/json", Encoding.UTF8, code);

        /// <summary>
        /// NextId is the offset of the next page as text, null after the last page; an empty or
        /// missing NextId starts at the beginning and a FetchSize of 0 takes everything.
        /// </summary>
        private static (List<T> Items, string NextId) Page<T>(IEnumerable<T> items, PagingInfo paging)
        {
            var all = items.ToList();
            int start = int.TryParse(paging?.NextId, out var s) ? s : 0;
            int size = paging == null || paging.FetchSize <= 0 ? all.Count : paging.FetchSize;
            var page = all.Skip(start).Take(size).ToList();
            return (page, start + page.Count < all.Count ? (start + page.Count).ToString() : null);
        }

        /// <summary>
        /// A one-page PDF that shows the given lines in Helvetica.
        /// </summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = string.Join(" T* ", lines.Select(l => "(" + new string(l.Select(c => c < 32 || c > 126 ? '?' : c).ToArray())
                .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj"));
            var content = $"BT /F1 12 Tf 16 TL 56 770 Td {text} ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// Leaves out the models' computed, read-only properties (IsVideo and the like).
        /// </summary>
        private class WritableOnlyResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (!property.Writable && member.DeclaringType.Assembly == typeof(PagingInfo).Assembly)
                {
                    property.ShouldSerialize = _ => false;
                }
                return property;
            }
        }
    }
}
