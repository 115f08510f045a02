/*
 * Copies a URL's response body into a stream the caller owns, asynchronously, reporting progress
 * as a fraction and honouring a cancellation token. The output stream is written to but never
 * flushed or closed here.
 */
namespace DalviLia.Framework.Web {
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    public class Download {
        public static async Task ToStream(string url, Stream output, CancellationToken token = default(CancellationToken), Action<float> progress = null) {
            var client = new WebClient();
            // Cancelling before the response opens cancels the WebClient. The registration is
            // dropped once the stream is open, and from then on the token is passed to ReadAsync
            // instead.
            var registration = token.Register(client.CancelAsync);

            using (var stream = await client.OpenReadTaskAsync(url)) {
                registration.Dispose();

                var buffer = new byte[65536];
                int bytesCopied = 0;
                int bytesRead;
                int fileSize;
                // A missing or unparsable Content-Length leaves fileSize at 0, and then progress
                // is never reported.
                int.TryParse(client.ResponseHeaders[HttpResponseHeader.ContentLength], out fileSize);

                while ((bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0) {
                    output.Write(buffer, 0, bytesRead);
                    bytesCopied += bytesRead;

                    if (progress != null && fileSize > 0) {
                        // Example: after 32768 of 65536 bytes, the callback receives 0.5.
                        progress((float)bytesCopied / (float)fileSize);
                    }
                }
            }
        }
    }
}
