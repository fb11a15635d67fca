/*
 * Converts ProdutoPredominante between the domain type and its DTO, including the nested
 * CargaLotacao through that type's own ProjectedAsDto and Morfar. A missing product is carried as
 * ProdutoPredominanteDtoNull, so that Morfar can return null for it.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ProdutoPredominanteProjection
    {
        public static ProdutoPredominanteDto ProjectedAsDto(this ProdutoPredominante produtoPredominante)
        {
            // Descricao, Ean and Ncm pass through ToStringEmptyWhenNull. TipoCarga is copied as it
            // is.
            if (!produtoPredominante.IsNull())
                return new ProdutoPredominanteDto
                {
                    Descricao = produtoPredominante.Descricao.ToStringEmptyWhenNull(),
                    TipoCarga = produtoPredominante.TipoCarga,
                    Ean = produtoPredominante.Ean.ToStringEmptyWhenNull(),
                    Ncm = produtoPredominante.Ncm.ToStringEmptyWhenNull(),
                    CargaLotacao = produtoPredominante.CargaLotacao.ProjectedAsDto()
                };

            return new ProdutoPredominanteDtoNull();
        }

        public static ProdutoPredominante Morfar(this ProdutoPredominanteDto dto)
        {
            // On the way back, Ean and Ncm pass through IsEmptyUseNull while Descricao is passed
            // unchanged. This matches how ProdPredProjection builds ProdPred.
            if (!dto.Is<ProdutoPredominanteDtoNull>())
                return ProdutoPredominante.Criar()
                    .ComDescricao(dto.Descricao)
                    .ComEan(dto.Ean.IsEmptyUseNull())
                    .ComNcm(dto.Ncm.IsEmptyUseNull())
                    .ComTipoCarga(dto.TipoCarga)
                    .ComCargaLotacao(dto.CargaLotacao.Morfar());

            return null;
        }
    }
}
