/*
 * Sends a form-encoded POST as soon as it is constructed, then reads the response body as text in
 * ObterHtml, so construction must come before ObterHtml.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Otus.Infraestrutura.Models.Consultas
{
    public class CustomHttpWebRequest
    {
        private readonly HttpWebRequest _request;

        public CustomHttpWebRequest(string url, string postData, CookieContainer cookieContainer)
        {
            _request = (HttpWebRequest) WebRequest.Create(url);
            _request.ProtocolVersion = HttpVersion.Version10;

            _request.CookieContainer = cookieContainer;
            _request.Method = "POST";

            var buffer = Encoding.UTF8.GetBytes(postData);
            _request.ContentType = "application/x-www-form-urlencoded";
            _request.ContentLength = buffer.Length;

            // The body is written inside the constructor, so a connection failure throws from new
            // rather than from ObterHtml.
            var requestStream = _request.GetRequestStream();
            requestStream.Write(buffer, 0, buffer.Length);
            requestStream.Close();
        }

        public string ObterHtml()
        {
            var responseStream = _request.GetResponse().GetResponseStream();
            if (responseStream == null) return null;

            // The text is decoded as ISO-8859-1 whatever charset the response declares.
            using (var sr = new StreamReader(responseStream, Encoding.GetEncoding("ISO-8859-1")))
                return sr.ReadToEnd();
        }
    }
}
