/*
 * Maps TipoSegmentacao entities to TipoSegmentacaoDto and back under the same null-object
 * convention: a missing entity becomes TipoSegmentacaoDtoNull, and that DTO maps back to null. The
 * forward direction sets Descricao and hands the shared entity data to EntityProjection. The
 * reverse direction uses FluentFactory over TipoSegmentacaoFactory with Id, Ativo, Versao and
 * Descricao.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class TipoSegmentacaoProjection
    {
        /// <summary>
        /// A missing Descricao becomes an empty string, so this step never puts a null description
        /// in the DTO. The result of the shared projection is cast back to TipoSegmentacaoDto.
        /// </summary>
        public static TipoSegmentacaoDto ProjectedAsDto(this TipoSegmentacao tipoSegmentacao)
        {
            return (tipoSegmentacao.IsNull() ? new TipoSegmentacaoDtoNull()
                                             : (TipoSegmentacaoDto)EntityProjection.ProjectedAsDto(new TipoSegmentacaoDto
                                                                                                   {
                                                                                                       Descricao = tipoSegmentacao.Descricao.ToStringEmptyWhenNull()
                                                                                                   },
                                                                                                   tipoSegmentacao));
        }

        /// <summary>
        /// When the source is null or empty, the result is a new
        /// List&lt;TipoSegmentacaoDtoNull&gt;, assignable to IEnumerable&lt;TipoSegmentacaoDto&gt;
        /// through covariance. Only that branch gives a concrete list; the non-empty branch is a
        /// deferred Select that projects again each time it is enumerated.
        /// </summary>
        public static IEnumerable<TipoSegmentacaoDto> ProjectedAsCollectionDto(this IEnumerable<TipoSegmentacao> tiposSegmentacao)
        {
            var tiposSegmentacaoList = tiposSegmentacao.ToListEmptyWhenNull();
            return (tiposSegmentacaoList.Any() ? tiposSegmentacaoList.Select(ProjectedAsDto) 
                                               : new List<TipoSegmentacaoDtoNull>());
        }

        /// <summary>
        /// The null-object check comes first, so a TipoSegmentacaoDtoNull never reaches the
        /// factory. Every other DTO produces a new entity through Criar.
        /// </summary>
        public static TipoSegmentacao Morfar(this TipoSegmentacaoDto tipoSegmentacaoDto)
        {
            return (tipoSegmentacaoDto.Is<TipoSegmentacaoDtoNull>() ? null
                                                                    : FluentFactory<TipoSegmentacaoFactory>.Init()
                                                                                                           .SetarId(tipoSegmentacaoDto.Id)
                                                                                                           .SetarAtivo(tipoSegmentacaoDto.Ativo)
                                                                                                           .SetarVersao(tipoSegmentacaoDto.Versao)
                                                                                                           .SetarDescricao(tipoSegmentacaoDto.Descricao)
                                                                                                           .Criar());
        }
    }
}
