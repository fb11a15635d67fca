/*
 * Converts a carga lotação and its two nested parts between domain and DTO form. Null maps to the
 * CargaLotacaoDtoNull null-object, and that null-object maps back to null.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CargaLotacaoProjection
    {
        public static CargaLotacaoDto ProjectedAsDto(this CargaLotacao cargaLotacao)
        {
            if (!cargaLotacao.IsNull())
            {
                // The nested projections never return null, so a missing carregamento or
                // descarregamento appears as an empty DTO.
                return new CargaLotacaoDto
                {
                    Carregamento = cargaLotacao.Carregamento.ProjectedAsDto(),
                    Descarregamento = cargaLotacao.Descarregamento.ProjectedAsDto(),
                };
            }
            return new CargaLotacaoDtoNull();
        }

        public static CargaLotacao Morfar(this CargaLotacaoDto dto)
        {
            // Only the null-object form is turned back into null. Because the nested parts were
            // projected as empty DTOs, a round trip rebuilds them as objects rather than null.
            if (!dto.Is<CargaLotacaoDtoNull>())
            {
                return CargaLotacao
                    .Criar()
                    .ComCarregamento(dto.Carregamento.Morfar())
                    .ComDescarregamento(dto.Descarregamento.Morfar());
            }

            return null;
        }
    }
}
