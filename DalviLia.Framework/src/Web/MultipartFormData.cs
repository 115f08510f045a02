/*
 * Collects text fields and files, then posts them together as one multipart/form-data request.
 * Each Add appends to four parallel lists at the same index, and a null file name marks a text
 * field. For each entry in order, Post writes a boundary line, the part headers, a blank line, the
 * content and a CRLF, and it ends with the closing boundary. File parts are read from the
 * application's isolated storage when Post runs, not when they are added.
 */
namespace DalviLia.Framework.Web {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.IO.IsolatedStorage;
    using System.Text;

    public class MultipartFormData {
        /// <summary>
        /// One store shared by all instances; the paths given to Add are opened inside it.
        /// </summary>
        private static readonly IsolatedStorageFile storage;
        private List<string> contentType = new List<string>();
        private List<string> fileNames = new List<string>();
        private List<string> names = new List<string>();
        /// <summary>
        /// For a text part this holds the value; for a file part it holds the isolated storage
        /// path.
        /// </summary>
        private List<string> values = new List<string>();


        static MultipartFormData() {
            storage = IsolatedStorageFile.GetUserStoreForApplication();
        }


        public void Add(string name, string value) {
            if (string.IsNullOrEmpty(name)) {
                // An empty name is rejected as well, with the same exception.
                throw new ArgumentNullException("name");
            }

            if (value == null) {
                throw new ArgumentNullException("value");
            }

            names.Add(name);
            fileNames.Add(null);
            contentType.Add("text/plain");
            values.Add(value);
        }


        public void Add(string name, string path, string fileName) {
            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(path)) {
                throw new ArgumentNullException("path");
            }

            if (string.IsNullOrEmpty(fileName)) {
                // Defaults to the last path segment, so saves/photo.png gives photo.png.
                fileName = Path.GetFileName(path);
            }

            names.Add(name);
            fileNames.Add(fileName);
            contentType.Add("application/octet-stream");
            values.Add(path);
        }


        public void Post(Uri requestUri) {
            // Any exception from building the body, sending it or getting the response is caught
            // and dropped, so callers get no sign of failure.
            try {
                // The current tick count in hex makes the boundary unlikely to appear in any
                // part's content.
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                var request = WebRequest.Create(requestUri);

                request.Method = "POST";
                request.ContentType = "multipart/form-data; charset=utf-8; boundary=" + boundary;

                using (var stream = request.GetRequestStream()) {
                    for (var i = 0; i < names.Count; i++) {
                        var builder = new StringBuilder();
                        builder.AppendFormat("--{0}\r\n", boundary);

                        // Only file parts get a filename attribute.
                        if (fileNames[i] == null) {
                            builder.AppendFormat("Content-Disposition: form-data; name=\"{0}\"\r\n", names[i]);
                        } else {
                            builder.AppendFormat("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n", names[i], fileNames[i]);
                        }

                        builder.AppendFormat("Content-Type: {0}\r\n\r\n", contentType[i]);

                        var bytes = Encoding.UTF8.GetBytes(builder.ToString());
                        stream.Write(bytes, 0, bytes.Length);

                        if (fileNames[i] == null) {
                            bytes = Encoding.UTF8.GetBytes(values[i]);
                            stream.Write(bytes, 0, bytes.Length);
                        } else {
                            using (var fileStream = storage.OpenFile(values[i], FileMode.Open, FileAccess.Read)) {
                                // Copies the file in 1024-byte chunks, so the whole file is never
                                // held in memory.
                                fileStream.CopyTo(stream, 1024);
                            }
                        }

                        // CR LF ends the part content before the next boundary line.
                        stream.WriteByte(13);
                        stream.WriteByte(10);
                    }

                    // The two trailing hyphens mark the final boundary.
                    var endBytes = Encoding.UTF8.GetBytes("--" + boundary + "--");
                    stream.Write(endBytes, 0, endBytes.Length);
                }

                // Getting the response completes the request; the response is closed without its
                // body being read.
                request.GetResponse().Close();
            } catch {
            }
        }
    }
}
