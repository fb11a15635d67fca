/*
 * Cancels an electronic fiscal document by handing the stored cancellation facade to the inherited
 * DocumentoFiscalServiceFacade.
 */
using MelriRa.Application.Main.Dto.Venda.Nfce;
using MelriRa.Application.Main.Dto.Venda.Nfe;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class DocumentoEletronicoCancelamentoStrategyService : DocumentoEletronicoStrategyService
    {
        private readonly ICancelaDocumentoFacade cancelaDocumentoFacade;
        /// <summary>
        /// This returns nothing, so the caller gets no status from this method; any result of the
        /// cancellation stays inside the service facade call.
        /// </summary>
        public virtual void CancelaDocumento()
        {
            this.DocumentoFiscalServiceFacade.CancelarDocumento(this.cancelaDocumentoFacade);
        }
        public DocumentoEletronicoCancelamentoStrategyService()
            : base()
        {
        }
    }
}
