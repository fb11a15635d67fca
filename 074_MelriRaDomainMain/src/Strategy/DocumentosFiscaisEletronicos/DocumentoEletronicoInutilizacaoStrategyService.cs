/*
 * Voids number ranges by delegating to the inherited DocumentoFiscalServiceFacade, either in one
 * call or in two. In the two-call route, one method builds signed XML for an identifier from the
 * stored facade, and another turns a returned XML string plus an identifier into a result.
 */
using MelriRa.Application.Main.Dto.Venda.Nfce;
using MelriRa.Application.Main.Dto.Venda.Nfe;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Consulta;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class DocumentoEletronicoInutilizacaoStrategyService : DocumentoEletronicoStrategyService
    {
       private readonly IInutilizacaoFacade inutilizacaoFacade;



        public virtual IInutilizacaoRetornoFacade InutilizarNumeracao()
        {
            return this.DocumentoFiscalServiceFacade.InutilizarNumeracao(this.inutilizacaoFacade);
        }


        public virtual string GerarXmlInutilizacaoAssinado(string identificador)
        {
            return this.DocumentoFiscalServiceFacade.GerarXmlInutilizacaoAssinado(this.inutilizacaoFacade, identificador);
        }

        /// <summary>
        /// Unlike the other two methods, this one does not read the stored facade; it works only
        /// from the XML string and the identifier it is given.
        /// </summary>
        public virtual IInutilizacaoRetornoFacade ProcessarRetornoInutilizacao(string xmlRetorno, string identificador)
        {
            return this.DocumentoFiscalServiceFacade.ProcessarRetornoInutilizacao(xmlRetorno, identificador);
        }

        public DocumentoEletronicoInutilizacaoStrategyService()
            : base()
        {

        }
    }
}
