/*
 * Blocking versions of the request-stream and response calls. Each one starts the asynchronous
 * operation and immediately ends it, so the calling thread waits until that operation completes.
 */
namespace System.Net {
    using System.IO;
    using DalviLia.Framework;

    public static class WebRequestExtensions {
        public static Stream GetRequestStream(this WebRequest request) {
            return request.EndGetRequestStream(request.BeginGetRequestStream(null, null));
        }


        public static WebResponse GetResponse(this WebRequest request) {
            return request.EndGetResponse(request.BeginGetResponse(null, null));
        }
    }
}
