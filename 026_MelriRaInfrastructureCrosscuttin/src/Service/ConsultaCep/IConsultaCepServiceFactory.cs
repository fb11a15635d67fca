/*
 * Builds a postal-code lookup with the proxy given by ConsultaCepServiceFactory, null if
 * SetWebProxy was never called.
 */
using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep
{
    public interface IConsultaCepServiceFactory
    {
        IConsultaCepService Create(IWebProxy webProxy);
    }
}
