/*
 * Runs document queries by passing the stored query facade to the inherited
 * DocumentoFiscalServiceFacade and returning its result unchanged, with no processing of its own.
 */
using MelriRa.Application.Main.Dto.Venda.Nfe;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ConsultaDocumentoStrategyService : DocumentoEletronicoStrategyService
    {
        private readonly IConsultaDocumentoFacade consultaDocumentoNFeFacade;

        public virtual IConsultaDocumentoRetornoFacade ConsultarDocumentos()
        {
            return this.DocumentoFiscalServiceFacade.ConsultarDocumentos(this.consultaDocumentoNFeFacade);
        }

        /// <summary>
        /// This reads the same field as ConsultarDocumentos; only the facade method called and the
        /// CTe result type differ.
        /// </summary>
        public virtual IConsultaDocumentoRetornoCteFacade ConsultarDocumentosCte()
        {
            return this.DocumentoFiscalServiceFacade.ConsultarDocumentosCte(this.consultaDocumentoNFeFacade);
        }

        public ConsultaDocumentoStrategyService()
        : base()
        {

        }
    }
}
