using System;
using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar
{
    /// <summary>
    /// An error answer of the payments platform. A rejection is final when the platform refused
    /// the request itself (a 4xx answer other than a timeout or too many requests): sending it
    /// again would be refused again.
    /// </summary>
    public class ApiDePagarException : Exception
    {
        public ApiDePagarException(HttpStatusCode statusCode, string conteudo)
            : base($"DePagar respondeu {(int)statusCode} ({statusCode}): {conteudo}")
        {
            StatusCode = statusCode;
            Conteudo = conteudo;
        }

        public HttpStatusCode StatusCode { get; }

        public string Conteudo { get; }

        public bool RejeicaoDefinitiva
        {
            get
            {
                var codigo = (int)StatusCode;
                return codigo >= 400 && codigo < 500 && codigo != 408 && codigo != 429;
            }
        }
    }
}
