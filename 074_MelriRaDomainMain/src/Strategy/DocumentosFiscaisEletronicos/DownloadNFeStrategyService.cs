/*
 * Downloads an NFe XML by passing the stored download facade to the inherited
 * DocumentoFiscalServiceFacade and returning the string it gives back.
 */
using MelriRa.Application.Main.Dto.Venda.Nfce;
using MelriRa.Application.Main.Dto.Venda.Nfe;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Consulta;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class DownloadNFeStrategyService : DocumentoEletronicoStrategyService
    {
        private readonly IDownloadNfeFacade downloadXmlNfeFacade;

        /// <summary>
        /// The facade's string is returned unchanged; the XML is not parsed or checked here.
        /// </summary>
        public virtual string EfetuarDownloadXmlNFe()
        {
            return DocumentoFiscalServiceFacade.EfetuarDownloadXml(downloadXmlNfeFacade);
        }

        public DownloadNFeStrategyService()
             : base()
        {

        }
    }
}
