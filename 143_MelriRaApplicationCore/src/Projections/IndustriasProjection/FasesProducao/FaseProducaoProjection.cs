/*
 * Converts production phases between the domain entity and its DTO in both directions, using
 * FaseProducaoDtoNull as the null-object DTO for a missing entity.
 */
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.FasesProducao
{
    public static class FaseProducaoProjection
    {
        /// <summary>
        /// A null entity yields a FaseProducaoDtoNull instance rather than null; otherwise
        /// Descricao is set, and the DTO goes with the entity into a ProjectedAsDto overload that
        /// takes both, whose result is returned.
        /// </summary>
        public static FaseProducaoDto ProjectedAsDto(this FaseProducao faseProducao) =>
            faseProducao.IsNull() 
            ? (FaseProducaoDto)new FaseProducaoDtoNull() 
            : (FaseProducaoDto)new FaseProducaoDto { Descricao = faseProducao.Descricao.ToStringEmptyWhenNull() }
            .ProjectedAsDto(faseProducao);

        public static IEnumerable<FaseProducaoDto> ProjectedAsCollectionDto(this IEnumerable<FaseProducao> fasesProducao)
        {
            var _fasesProducao = fasesProducao.ToListEmptyWhenNull();

            // The empty branch returns an empty sequence typed as FaseProducaoDtoNull, which
            // IEnumerable covariance accepts as the declared return type; it holds no items.
            return _fasesProducao.Any() ? _fasesProducao.Select(ProjectedAsDto) : Enumerable.Empty<FaseProducaoDtoNull>();
        }

        /// <summary>
        /// Inverse of ProjectedAsDto: a FaseProducaoDtoNull maps back to null, and any other DTO is
        /// built through the fluent factory from its Descricao, Id, Ativo and Versao.
        /// </summary>
        public static FaseProducao Morfar(this FaseProducaoDto dto) =>
            dto.Is<FaseProducaoDtoNull>()
            ? null
            : FluentFactory<FaseProducaoFactory>
                .Init()
                .SetarDescricao(dto.Descricao)
                .SetarId(dto.Id)
                .SetarAtivo(dto.Ativo)
                .SetarVersao(dto.Versao)
                .Criar();
    }
}
