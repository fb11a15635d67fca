/*
 * Holds the issuer CNPJ and the access key for one request. Only the CNPJ goes through
 * HelperString.RemoveCaracteresAlfanumerico; the access key is stored as given.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class DownloadNfeFacade : IDownloadNfeFacade
    {
        public DownloadNfeFacade(string cnpjEmissor, string chaveAcesso)
        {
            CnpjEmissor = HelperString.RemoveCaracteresAlfanumerico(cnpjEmissor);
            ChaveAcesso = chaveAcesso;
        }

        public string CnpjEmissor { get; protected set; }
        public string ChaveAcesso { get; protected set; }
    }
}
