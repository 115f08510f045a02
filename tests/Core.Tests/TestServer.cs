/*
 * Stands in for the server over HTTP on a free loopback port. The constructor finds the port and
 * starts a background loop. The loop parses each request into a Request, logs it and passes it to
 * the current Handler, whose Response becomes the reply. Tests call Reset to clear the log and set
 * a handler, then read Requests or RequestsTo. Access to the log is locked because the loop adds
 * to it from another thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Core.Tests
{
    /// <summary>
    /// A small HTTP listener on 127.0.0.1 that stands for the game's server in these tests: each
    /// request is recorded and answered by the current Handler (404 when none).
    /// </summary>
    sealed class TestServer
    {
        public class Request
        {
            public string Method;
            public string Path;
            public NameValueCollection Query;
            /// <summary>
            /// The request body parsed as URL-encoded name and value pairs.
            /// </summary>
            public NameValueCollection Form;
            public NameValueCollection Headers;
        }

        public class Response
        {
            /// <summary>
            /// The defaults give a 200 JSON reply with an empty body, which Code changes only in
            /// its status.
            /// </summary>
            public int Status = 200;
            public byte[] Body = new byte[0];
            public string ContentType = "application/json";

            public static Response Json(string json, int status = 200)
            {
                return new Response { Status = status, Body = Encoding.UTF8.GetBytes(json) };
            }

            public static Response Code(int status)
            {
                return new Response { Status = status };
            }
        }

        private readonly HttpListener listener = new HttpListener();

        public string Url { get; private set; }

        public Func<Request, Response> Handler { get; set; }

        public List<Request> Requests { get; private set; }

        public TestServer()
        {
            Requests = new List<Request>();

            // Binding port 0 lets the system choose a free port. The port is read back and the
            // socket released, so that HttpListener can take the port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();

            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // The accept loop runs in the background from construction on.
            Task.Run(Loop);
        }

        /// <summary>
        /// Forgets the recorded requests and sets the handler for the next test.
        /// </summary>
        public void Reset(Func<Request, Response> handler)
        {
            // The log is cleared under the same lock that the loop takes when adding to it.
            lock (Requests)
            {
                Requests.Clear();
            }
            Handler = handler;
        }

        public List<Request> RequestsTo(string method, string path)
        {
            lock (Requests)
            {
                // FindAll returns a new list, so callers can read it after the lock is released.
                return Requests.FindAll(r => r.Method == method && r.Path == path);
            }
        }

        private async Task Loop()
        {
            while (true)
            {
                // Requests are taken one at a time. The next one is accepted only after this reply
                // is closed.
                HttpListenerContext context = await listener.GetContextAsync();

                try
                {
                    var request = new Request
                    {
                        Method = context.Request.HttpMethod,
                        Path = context.Request.Url.AbsolutePath,
                        Query = HttpUtility.ParseQueryString(context.Request.Url.Query),
                        Headers = context.Request.Headers
                    };

                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        // The whole body is read as URL-encoded form fields, and an empty body
                        // gives an empty collection.
                        request.Form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    }

                    lock (Requests)
                    {
                        // The request is logged before the handler runs, so it is recorded even if
                        // handling fails.
                        Requests.Add(request);
                    }

                    // Handler is read once into a local, so a Reset during handling cannot switch
                    // handlers partway through.
                    Func<Request, Response> handler = Handler;
                    // A missing handler and a handler that returns null both become 404.
                    Response response = (handler != null ? handler(request) : null) ?? Response.Code(404);

                    context.Response.StatusCode = response.Status;
                    context.Response.ContentType = response.ContentType;
                    // The length is set before writing, so the client reads exactly Body.Length
                    // bytes.
                    context.Response.ContentLength64 = response.Body.Length;
                    context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                }
                catch (Exception)
                {
                    // Any failure while parsing or handling is answered with 500.
                    context.Response.StatusCode = 500;
                }

                // Closing sends the reply and frees the context, whether handling succeeded or
                // failed.
                context.Response.Close();
            }
        }
    }
}
