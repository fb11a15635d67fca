/*
 * Builds the modal section of a manifest from the fixed modal version string "3.00" and from the
 * result of MorfarModal for this manifest and issuer, cast to Modal.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfModalMDFeProjection
    {
        #region Projections

        public static InfModal MorfarInfModal(this ManifestoEletronicoDocumentoFiscal mdfe, Pessoa emitente)
        {
            return InfModal.Criar()
                .ComVersaoModal("3.00")
                .ComModal((Modal)mdfe.MorfarModal(emitente));
        }

        #endregion
    }
}
