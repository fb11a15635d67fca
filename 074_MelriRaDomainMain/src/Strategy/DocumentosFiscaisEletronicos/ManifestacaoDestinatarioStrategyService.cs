/*
 * Sends recipient manifestation events by passing the single stored manifestation facade to the
 * inherited DocumentoFiscalServiceFacade. Three methods choose the general path, the CTe
 * disagreement path or the CTe disagreement-cancellation path, and each returns the facade's
 * result unchanged.
 */
using MelriRa.Application.Main.Dto.Venda.Nfce;
using MelriRa.Application.Main.Dto.Venda.Nfe;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ManifestacaoDestinatarioStrategyService : DocumentoEletronicoStrategyService
    {
        private readonly IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade;

        public virtual IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioRetorno()
        {
            return this.DocumentoFiscalServiceFacade.EnviarManifestacaoDestinatario(this.manifestacaoDestinatarioFacade);
        }
        /// <summary>
        /// This shares its input field with the other two methods, so the same stored facade data
        /// feeds whichever kind of event is sent.
        /// </summary>
        public virtual IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteDesacordoRetorno()
        {
            return this.DocumentoFiscalServiceFacade.EnviarManifestacaoDestinatarioCteDesacordo(this.manifestacaoDestinatarioFacade);
        }
        public virtual IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteCancelamentoDesacordoRetorno()
        {
            return this.DocumentoFiscalServiceFacade.EnviarManifestacaoDestinatarioCteCancelamentoDesacordo(this.manifestacaoDestinatarioFacade);
        }
        public ManifestacaoDestinatarioStrategyService()
            : base()
        {

        }
    }
}
