/*
 * Builds the MDFe predominant-product element ProdPred from the ProdutoPredominante held by a
 * domain ManifestoEletronicoDocumentoFiscal. The load data is handed to MorfarInfLotacao.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ProdPredProjection
    {
        public static ProdPred MorfarProdPred(this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // The manifest itself is read directly, so it must be non-null. A missing
            // ProdutoPredominante gives null.
            if (!mdfe.ProdutoPredominante.IsNull())
                return ProdPred.Criar()
                    .ComDescricao(mdfe.ProdutoPredominante.Descricao)
                    .ComEan(mdfe.ProdutoPredominante.Ean.IsEmptyUseNull())
                    .ComNcm(mdfe.ProdutoPredominante.Ncm.IsEmptyUseNull())
                    .ComTipoCargaCodigo((int)mdfe.ProdutoPredominante.TipoCarga)
                    .ComInfLotacao(mdfe.ProdutoPredominante.CargaLotacao.MorfarInfLotacao());

            return null;
        }
    }
}
