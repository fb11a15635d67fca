/*
 * WebClient whose HTTP requests all use one CookieContainer, so cookies from a response go out
 * with later requests from any client that shares the same container.
 */
using System;
using System.Net;

namespace Otus.Infraestrutura.Models.Consultas
{
    public class CookieAwareWebClient : WebClient
    {
        private readonly CookieContainer _cookieContainer;

        public CookieAwareWebClient(CookieContainer cookieContainer)
        {
            _cookieContainer = cookieContainer;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            var customRequest = request as HttpWebRequest;
            // Requests that are not HTTP pass through without the container.
            if (customRequest == null) return request;
            customRequest.CookieContainer = _cookieContainer;
            customRequest.KeepAlive = true;
            customRequest.ProtocolVersion = HttpVersion.Version10;
            return request;
        }
    }
}
