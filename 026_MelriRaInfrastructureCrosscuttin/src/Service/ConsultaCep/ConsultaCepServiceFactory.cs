using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep
{
    /// <summary>
    /// Hands out the postal-code lookup of the factory set last with SetCurrent, going through the
    /// proxy set with SetWebProxy.
    /// </summary>
    public static class ConsultaCepServiceFactory
    {
        private static IConsultaCepServiceFactory _current;
        private static IWebProxy _webProxy;

        public static void SetCurrent(IConsultaCepServiceFactory factory)
        {
            _current = factory;
        }

        public static void SetWebProxy(IWebProxy webProxy)
        {
            _webProxy = webProxy;
        }

        public static IConsultaCepService Create()
        {
            return _current.Create(_webProxy);
        }
    }
}
