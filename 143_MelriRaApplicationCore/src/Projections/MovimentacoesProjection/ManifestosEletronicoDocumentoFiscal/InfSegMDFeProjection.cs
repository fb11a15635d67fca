/*
 * Builds the insurer section of a manifest's insurance from a Seguro, carrying the insurer's name
 * and CNPJ.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.SeguroCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfSegMDFeProjection
    {
        #region Projections

        public static InfSeg MorfarInfSeg(this Seguro seguro)
        {
            if (seguro.IsNull())
                return null;

            return InfSeg.Criar()
                .ComxSeg(seguro.NomeSeguradora.CopiarTexto(30).IsEmptyUseNull())
                .ComCnpj(seguro.CnpjSeguradora.RemoveCaracteresAlfanumerico().IsEmptyUseNull());
        }

        #endregion
    }
}
