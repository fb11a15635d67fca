// Stand-in for Nancy's Request (the Nancy package is served by no registry): method, address,
// query, form fields of a urlencoded body, the body itself and the request's session values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Nancy
{
    public class Request
    {
        public Request(string method, Url url, Stream body, string contentType)
        {
            Method = method;
            Url = url;
            Body = body ?? new MemoryStream();
            Query = DynamicDictionary.FromQueryString(url.Query);
            Form = new DynamicDictionary();

            if (contentType != null && contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                var reader = new StreamReader(Body, Encoding.UTF8);
                Form = DynamicDictionary.FromQueryString(reader.ReadToEnd());
                Body.Position = 0;
            }
        }

        public string Method { get; }
        public Url Url { get; }
        public string Path => Url.Path;
        public dynamic Query { get; }
        public dynamic Form { get; }
        public Stream Body { get; }

        /// <summary>
        /// No session store is enabled, so values last for this request only.
        /// </summary>
        public IDictionary<string, object> Session { get; } = new Dictionary<string, object>();
    }
}
