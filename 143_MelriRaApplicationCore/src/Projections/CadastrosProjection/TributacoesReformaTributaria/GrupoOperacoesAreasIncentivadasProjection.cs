/*
 * Converts GrupoOperacoesAreasIncentivadas domain objects to DTOs and back, using the
 * GrupoOperacoesAreasIncentivadasDtoNull subtype to stand for an absent value. ProjectedAsDto
 * copies three fields, the collection method applies it to each element, and Morfar rebuilds the
 * domain object through its fluent Criar/Com chain.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria {
    public static class GrupoOperacoesAreasIncentivadasProjection {
        public static GrupoOperacoesAreasIncentivadasDto ProjectedAsDto(this GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
        {
            // A null source yields a GrupoOperacoesAreasIncentivadasDtoNull instance, not null.
            if (!grupoOperacoesAreasIncentivadas.IsNull())
            {
            return new GrupoOperacoesAreasIncentivadasDto
            {
                                TipoAplicacaoAliquotaZonaFranca = grupoOperacoesAreasIncentivadas.TipoAplicacaoAliquotaZonaFranca,
                                NumeroProcessoSuframa = grupoOperacoesAreasIncentivadas.NumeroProcessoSuframa,
                                PercentualEfetivoSemReducao = grupoOperacoesAreasIncentivadas.PercentualEfetivoSemReducao
            };
            }
            return new GrupoOperacoesAreasIncentivadasDtoNull();
        }

        public static IEnumerable<GrupoOperacoesAreasIncentivadasDto> ProjectedAsCollectionDto(this IEnumerable<GrupoOperacoesAreasIncentivadas> gruposOperacoesAreasIncentivadases)
        {
            var listFrom = gruposOperacoesAreasIncentivadases.ToListEmptyWhenNull();
            
            // A null or empty input gives an empty list. Otherwise Select is deferred, so each DTO
            // is built only when the result is enumerated.
            return listFrom.Any() ? listFrom.Select(ProjectedAsDto) : new List<GrupoOperacoesAreasIncentivadasDtoNull>();
        }

        public static GrupoOperacoesAreasIncentivadas Morfar(this GrupoOperacoesAreasIncentivadasDto dto)
        {
            // The null-object DTO maps back to null, which reverses the null handling in
            // ProjectedAsDto. Any other DTO is rebuilt from the same three fields that
            // ProjectedAsDto copies.
            return !dto.Is<GrupoOperacoesAreasIncentivadasDtoNull>() ? GrupoOperacoesAreasIncentivadas.Criar()
                                                                            .ComTipoAplicacaoAliquotaZonaFranca(dto.TipoAplicacaoAliquotaZonaFranca)
                                                                .ComNumeroProcessoSuframa(dto.NumeroProcessoSuframa)
                                                                .ComPercentualEfetivoSemReducao(dto.PercentualEfetivoSemReducao) 
                                                                            : null;
        }
    }
}
