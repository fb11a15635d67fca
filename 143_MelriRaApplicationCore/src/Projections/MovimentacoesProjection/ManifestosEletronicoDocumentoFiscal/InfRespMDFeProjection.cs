/*
 * Builds the insurance-responsible section from a Seguro, deciding from TipoResponsavelSeguro
 * whether the responsible party's document is sent.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.SeguroCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfRespMDFeProjection
    {
        #region Projections

        public static InfResp MorfarInfResp(this Seguro seguro)
        {
            if (seguro.IsNull())
                return null;

            return InfResp.Criar()
                .ComDocumento(seguro.TipoResponsavelSeguro == 1 ? null : seguro.DocumentoResponsavelSeguro.RemoveCaracteresAlfanumerico())
                .ComrespSeg(seguro.TipoResponsavelSeguro);
        }

        #endregion
    }
}
