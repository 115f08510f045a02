/*
 * Sends HTTP requests described by RestRequest objects through one HttpClient and wraps each
 * outcome in a RestResponse or RestResponse<T>. A caller builds a RestRequest, adds URL segments,
 * parameters and headers, and then calls Execute. GetResponse fills the {name} placeholders, puts
 * parameters in the query string for GET or in a form body otherwise, sends the message, and turns
 * any send failure into a null response. RestResponse reports a null response as RequestTimeout,
 * and RestResponse<T> reads the body as JSON into T.
 */
namespace PrinoZa.WebServices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using ServiceStack.Text;

    public class RestClient
    {
        private HttpClient httpClient;

        public RestClient(string baseUrl, int timeout = 0)
        {
            var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };

            this.httpClient = new HttpClient(handler) { BaseAddress = new Uri(baseUrl) };

            // The timeout is in milliseconds, and zero or a negative value leaves the HttpClient
            // default timeout in place.
            if (timeout > 0)
            {
                this.httpClient.Timeout = TimeSpan.FromMilliseconds(timeout);
            }
        }

        public void AddDefaultHeader(string name, string value)
        {
            this.httpClient.DefaultRequestHeaders.Add(name, value);
        }

        private async Task<HttpResponseMessage> GetResponse(RestRequest request, CancellationToken cancellationToken)
        {
            var resource = request.Resource;

            foreach (var segment in request.Segments)
            {
                // Every occurrence of the placeholder is replaced with the value as given, without
                // URL escaping, so "users/{id}" with id = 42 becomes "users/42". A second segment
                // with the same key finds nothing left to replace.
                resource = resource.Replace("{" + segment.Key + "}", segment.Value);
            }

            if (request.Parameters.Count > 0 && request.Method == HttpMethod.Get)
            {
                // Parameters are form-url-encoded, so a = 1 and b = "x y" append "?a=1&b=x+y" to
                // the path.
                resource += '?' + await new FormUrlEncodedContent(request.Parameters).ReadAsStringAsync();
            }

            var httpRequest = new HttpRequestMessage(request.Method, resource);

            if (request.Parameters.Count > 0 && request.Method != HttpMethod.Get)
            {
                httpRequest.Content = new FormUrlEncodedContent(request.Parameters);
            }

            foreach (var header in request.Headers)
            {
                // This runs before the try block, so an exception from header validation reaches
                // the caller instead of becoming a null response.
                httpRequest.Headers.Add(header.Key, header.Value);
            }

            try
            {
                var response = await this.httpClient.SendAsync(httpRequest, cancellationToken);

                // A response whose request URI is not absolute is dropped and treated like a
                // failure.
                return response.RequestMessage.RequestUri.IsAbsoluteUri ? response : null;
            }
            catch
            {
                // Every exception, including a timeout or a cancelled token, becomes null, which
                // RestResponse then reports as RequestTimeout.
                return null;
            }
        }

        public async Task<RestResponse> Execute(RestRequest request)
        {
            return await this.Execute(request, CancellationToken.None);
        }

        public async Task<RestResponse> Execute(RestRequest request, CancellationToken cancellationToken)
        {
            var httpResponse = await this.GetResponse(request, cancellationToken);

            // A null httpResponse is still wrapped, so callers always get an object and must check
            // StatusCode. Non-success status codes are returned as they came, without throwing.
            var response = new RestResponse(httpResponse);

            return response;
        }

        public async Task<RestResponse<T>> Execute<T>(RestRequest request)
        {
            return await this.Execute<T>(request, CancellationToken.None);
        }

        public async Task<RestResponse<T>> Execute<T>(RestRequest request, CancellationToken cancellationToken)
        {
            var httpResponse = await this.GetResponse(request, cancellationToken);

            var response = new RestResponse<T>(httpResponse);

            return response;
        }
    }

    public class RestRequest
    {
        public string Resource { get; private set; }

        public HttpMethod Method { get; private set; }

        public List<KeyValuePair<string, string>> Parameters { get; private set; }

        public List<KeyValuePair<string, string>> Headers { get; private set; }

        public List<KeyValuePair<string, string>> Segments { get; private set; }

        public RestRequest(string resource, HttpMethod method)
        {
            this.Resource = resource;
            this.Method = method;
            this.Parameters = new List<KeyValuePair<string, string>>();
            this.Headers = new List<KeyValuePair<string, string>>();
            this.Segments = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Values are written in the invariant culture (a double is "0.5" on every phone).
        /// </summary>
        public void AddParameter<T>(string name, T value)
        {
            // A null value becomes an empty string, so the pair is still sent, for example as
            // "name=" in the query.
            this.Parameters.Add(new KeyValuePair<string, string>(name, value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        public void AddHeader(string name, string value)
        {
            this.Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddUrlSegment(string name, string value)
        {
            this.Segments.Add(new KeyValuePair<string, string>(name, value));
        }
    }

    public class RestResponse
    {
        protected HttpResponseMessage Response { get; private set; }

        public HttpStatusCode StatusCode
        {
            get
            {
                if (this.Response != null)
                {
                    return this.Response.StatusCode;
                }

                // A null Response means the send failed or was dropped in GetResponse, whatever
                // the cause, and every such case is reported as this status.
                return HttpStatusCode.RequestTimeout;
            }
        }

        public string ReasonPhrase
        {
            get
            {
                if (this.Response != null)
                {
                    return this.Response.ReasonPhrase;
                }

                return "Request timeout";
            }
        }

        internal RestResponse(HttpResponseMessage response)
        {
            this.Response = response;
        }

        public async Task<string> GetContent()
        {
            // Response is not null-checked, so after a failed send this throws
            // NullReferenceException. The body is returned for any status code, error pages
            // included.
            return await this.Response.Content.ReadAsStringAsync();
        }

        public async Task<byte[]> GetRawBytes()
        {
            return await this.Response.Content.ReadAsByteArrayAsync();
        }
    }

    public class RestResponse<T> : RestResponse
    {
        internal RestResponse(HttpResponseMessage response)
            : base(response)
        {
        }

        public async Task<T> GetData()
        {
            var stream = await this.Response.Content.ReadAsStreamAsync();
            // The body is deserialized as JSON with ServiceStack.Text, and like GetContent this
            // needs a non-null Response.
            return JsonSerializer.DeserializeFromStream<T>(stream);
        }
    }
}
