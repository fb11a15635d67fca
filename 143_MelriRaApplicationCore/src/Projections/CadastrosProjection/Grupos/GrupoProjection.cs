/*
 * Converts between Grupo entities and GrupoDto, singly and as collections, projecting nested
 * subgroups on the way out and rebuilding them through a fluent factory on the way back. A null
 * entity becomes a GrupoDtoNull, and a GrupoDtoNull converts back to null.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grupos
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class GrupoProjection
    {
        public static GrupoDto ProjectedAsDto(this Grupo grupo)
        {
            if (!ReferenceEquals(grupo, null))
            {
                // The initializer sets only Descricao and SubGrupos. The DTO then goes with the
                // entity to another ProjectedAsDto overload, and the result is cast back. Id,
                // Ativo and Versao, which Morfar reads, are not set in this initializer.
                return (GrupoDto)((GrupoDto)new GrupoDto
                {
                    Descricao = grupo.Descricao.ToStringEmptyWhenNull(),
                    SubGrupos = grupo.SubGrupos.ProjectedAsCollectionDto()
                }).ProjectedAsDto(grupo);
            }

            return new GrupoDtoNull();
        }

        public static IEnumerable<GrupoDto> ProjectedAsCollectionDto(this IEnumerable<Grupo> grupos)
        {
            var grupoIterator = grupos.ToListEmptyWhenNull();

            // Select is deferred, so items are projected each time the result is enumerated. An
            // empty input returns an empty List<GrupoDtoNull> instead, typed as
            // IEnumerable<GrupoDto> through covariance.
            if (grupoIterator.Any())
            {
                return grupoIterator.Select(ProjectedAsDto);
            }

            var grupResult = new List<GrupoDtoNull>();
            return grupResult;
        }

        public static Grupo Morfar(this GrupoDto grupoDto, IEnumerable<SubGrupo> subGrupos = null)
        {
            if (!grupoDto.Is<GrupoDtoNull>())
            {
                // A non-null subGrupos argument replaces the DTO's own SubGrupos. Otherwise those
                // SubGrupos are converted, passing this group's Descricao.
                return FluentFactory<GrupoFactory>.Init()
                    .SetarId(grupoDto.Id)
                    .SetarAtivo(grupoDto.Ativo)
                    .SetarVersao(grupoDto.Versao)
                    .SetarDescricao(grupoDto.Descricao)
                    .AdicionarSubGrupos(subGrupos ?? grupoDto.SubGrupos.MorfarCollection(grupoDto.Descricao))
                    .Criar();
            }

            return null;
        }
    }
}
