using System;
using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions
{
    /// <summary>
    /// An error answer of the marketplace API: its status code and the text it sent.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(HttpStatusCode statusCode, string conteudo)
            : base($"iFood respondeu {(int)statusCode} ({statusCode}): {conteudo}")
        {
            StatusCode = statusCode;
            Conteudo = conteudo;
        }

        public HttpStatusCode StatusCode { get; }

        public string Conteudo { get; }
    }
}
