/*
 * Maps Linha entities to LinhaDto and back, copying Descricao and passing the entity to
 * EntityProjection.ProjectedAsDto. A LinhaDtoNull stands in for an entity reported as null, and
 * Morfar returns null for one.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class LinhaProjection
    {
        public static LinhaDto ProjectedAsDto(this Linha linha)
        {
            return linha.IsNull() ? (LinhaDto)new LinhaDtoNull() : (LinhaDto)EntityProjection.ProjectedAsDto(new LinhaDto { Descricao = linha.Descricao.ToStringEmptyWhenNull() }, linha);
        }

        public static IEnumerable<LinhaDto> ProjectedAsCollectionDto(this IEnumerable<Linha> linhas)
        {
            var linhasList = linhas.ToListEmptyWhenNull();
            // The list is built once, then projected lazily on each enumeration. Empty input gives
            // an empty List<LinhaDtoNull>, returned through IEnumerable covariance.
            return linhasList.Any() ? linhasList.Select(ProjectedAsDto) : new List<LinhaDtoNull>();
        }

        public static Linha Morfar(this LinhaDto linhaDto)
        {
            // Descricao, Ativo, Versao and Id all come from the DTO, so the rebuilt Linha carries
            // the DTO's identity and version values.
            if (!linhaDto.Is<LinhaDtoNull>()) return FluentFactory<LinhaFactory>.Init().SetarDescricao(linhaDto.Descricao).SetarAtivo(linhaDto.Ativo).SetarVersao(linhaDto.Versao).SetarId(linhaDto.Id).Criar();
            return null;
        }
    }
}
