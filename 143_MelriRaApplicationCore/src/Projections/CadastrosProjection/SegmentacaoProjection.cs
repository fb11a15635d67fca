/*
 * Converts Segmentacao entities to SegmentacaoDto and back. The forward direction copies Descricao
 * and Ativo explicitly before handing the DTO to EntityProjection. The reverse direction creates
 * the entity with FluentFactory over SegmentacaoFactory instead of a builder on the entity.
 * SegmentacaoDtoNull stands for a missing entity and maps back to null.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class SegmentacaoProjection
    {
        /// <summary>
        /// Ativo is set here along with Descricao, and a missing Descricao becomes an empty string.
        /// The value returned by EntityProjection is then cast back to SegmentacaoDto.
        /// </summary>
        public static SegmentacaoDto ProjectedAsDto(this Segmentacao segmentacao)
        {
            return (segmentacao.IsNull() ? new SegmentacaoDtoNull()
                                         : (SegmentacaoDto)EntityProjection.ProjectedAsDto(new SegmentacaoDto
                                                                                           {
                                                                                               Descricao = segmentacao.Descricao.ToStringEmptyWhenNull(),
                                                                                               Ativo = segmentacao.Ativo
                                                                                           },
                                                                                           segmentacao));
        }

        /// <summary>
        /// A null or empty source yields Enumerable.Empty&lt;SegmentacaoDto&gt;(). Otherwise
        /// projection is deferred until the sequence is enumerated, and it repeats on every
        /// enumeration.
        /// </summary>
        public static IEnumerable<SegmentacaoDto> ProjectedAsCollectionDto(this IEnumerable<Segmentacao> segmentacoes)
        {
            var segmentacoesList = segmentacoes.ToListEmptyWhenNull();
            return (segmentacoesList.Any() ? segmentacoesList.Select(ProjectedAsDto)
                                           : Enumerable.Empty<SegmentacaoDto>());
        }

        /// <summary>
        /// The factory is seeded with Id, Ativo and Descricao, and Criar produces the entity. The
        /// null-object check runs first, so a SegmentacaoDtoNull never reaches the factory.
        /// </summary>
        public static Segmentacao Morfar(this SegmentacaoDto segmentacao)
        {
            return (segmentacao.Is<SegmentacaoDtoNull>() ? null
                                                         : FluentFactory<SegmentacaoFactory>.Init()
                                                                                            .SetarId(segmentacao.Id)
                                                                                            .SetarAtivo(segmentacao.Ativo)
                                                                                            .SetarDescricao(segmentacao.Descricao)
                                                                                            .Criar());
        }
    }
}
