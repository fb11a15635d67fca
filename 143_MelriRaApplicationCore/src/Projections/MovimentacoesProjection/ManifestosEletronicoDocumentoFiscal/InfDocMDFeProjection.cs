/*
 * Builds the InfDoc section of a manifest from the manifest's unloadings alone. The
 * Descarregamentos list goes through MorfarCollection, so when there are no unloadings the
 * InfMunDescarga part is null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfDocMDFeProjection
    {
        #region Projections

        public static InfDoc MorfarInfDoc(this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            return InfDoc.Criar()
                .ComInfMunDescarga(mdfe.Descarregamentos.MorfarCollection());
        }

        #endregion
    }
}
