/*
 * Builds the MDF-e road-modal owner element Prop from a domain Proprietario, normalizing the
 * document and Ie text before passing them on.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class PropMDFeProjection
    {
        /// <summary>
        /// No null check is made: proprietario is dereferenced at once, so callers must pass a
        /// non-null owner. Only Ie goes through ToStringOrEmpty before it is stripped.
        /// </summary>
        public static Prop Morfar(this Proprietario proprietario)
        {
            return Prop.Criar()
                .ComDocumento(proprietario.Documento.RemoveCaracteresAlfanumerico())
                .ComRntrc(proprietario.Rntrc)
                .ComxNome(proprietario.Nome)
                .ComIe(proprietario.Ie.ToStringOrEmpty().RemoverPontoBarraHifen())
                .ComUf(proprietario.Uf)
                .ComTpProp(proprietario.Tipo.ToString());
        }
    }
}
