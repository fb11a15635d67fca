/*
 * Creates ViaCEP-backed lookup services and passes the proxy through; with a null proxy, the
 * WebClient keeps its default proxy.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.ConsultaCep
{
    public class ConsultaViaCepServiceFactory : IConsultaCepServiceFactory
    {
        public IConsultaCepService Create(IWebProxy webProxy)
        {
            return new ConsultaViaCepService(webProxy);
        }
    }
}
