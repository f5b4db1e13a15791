/*
 * Downloads the body at a URL into memory and returns it together with the URL and the byte count.
 * An optional token is sent as an X-Auth-Token header. Each call creates its own HttpClient with a
 * 30 second timeout, and the response stream is read in 4096-byte chunks appended to a growing
 * array.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Models.Downloads;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    public class DownloadService : IDownloadService
    {
        public DownloadService()
        {

        }

        public async Task<GetFileFromUrlData> GetFileFromUrlAsync(string url, string token = null)
        {
            int receivedBytes = 0;
            byte[] filebuffer = new byte[0];
            HttpClient client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(30);

            // Only null skips the header; an empty string still adds an empty X-Auth-Token header.
            if (token != null)
            {
                client.DefaultRequestHeaders.Add("X-Auth-Token", token);
            }

            using (client)
            using (var stream = await client.GetStreamAsync(url))
            {

                var buffer = new byte[4096];

                while (true)
                {
                    var bytes = await stream.ReadAsync(buffer, 0, buffer.Length);

                    // ReadAsync returning 0 marks the end of the stream; an empty body yields a
                    // zero-length array and a count of 0.
                    if (bytes == 0)
                    {
                        await Task.Yield();
                        break;
                    }

                    byte[] prevfilebuffer = filebuffer;
                    // Each chunk reallocates the whole buffer and copies the old bytes first:
                    // chunks of 4096 and then 5000 bytes give arrays of 4096 and then 9096 bytes,
                    // so receivedBytes always equals filebuffer.Length.
                    filebuffer = new byte[prevfilebuffer.Length + bytes];
                    Buffer.BlockCopy(prevfilebuffer, 0, filebuffer, 0, prevfilebuffer.Length);
                    Buffer.BlockCopy(buffer, 0, filebuffer, prevfilebuffer.Length, bytes);
                    receivedBytes += bytes;
                }
                return new GetFileFromUrlData(url, receivedBytes, filebuffer);
            }
        }
    }
}
