// Stand-in for Nancy's Response (the Nancy package is served by no registry): status, content
// type, headers, cookies and the body a host writes out.
using System;
using System.Collections.Generic;
using System.IO;

namespace Nancy
{
    public class Response
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
        public string ContentType { get; set; } = "text/html";
        public IDictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Set-Cookie header values.
        /// </summary>
        public IList<string> Cookies { get; } = new List<string>();

        public Action<Stream> Contents { get; set; } = stream => { };
    }
}
