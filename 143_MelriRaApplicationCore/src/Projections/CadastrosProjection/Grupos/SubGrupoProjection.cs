/*
 * Converts SubGrupo entities to SubGrupoDto and back, using the same null-object convention as the
 * other projections. Null becomes SubGrupoDtoNull, an empty input becomes an empty
 * List<SubGrupoDtoNull>, and the null-object DTO maps back to null. On the way back, the group
 * description comes from an argument rather than from the DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grupos
{
    public static class SubGrupoProjection
    {
        public static SubGrupoDto ProjectedAsDto(this SubGrupo subGrupo)
        {
            if (subGrupo.IsNotNull())
            {
                // The descriptive fields are filled here, and the entity-taking ProjectedAsDto
                // overload receives the rest. The cast on its result throws if that overload
                // returns something other than a SubGrupoDto.
                return (SubGrupoDto)new SubGrupoDto
                {                    
                    Descricao=subGrupo.Descricao.ToStringEmptyWhenNull(),
                    GrupoDescricao = subGrupo.GrupoDescricao.ToStringEmptyWhenNull(),
                    CodigoContabil = subGrupo.CodigoContabil.ToStringEmptyWhenNull(),
                }.ProjectedAsDto(subGrupo);
            }
            else
                return new SubGrupoDtoNull();
        }

        public static IEnumerable<SubGrupoDto> ProjectedAsCollectionDto(this IEnumerable<SubGrupo> subGrupos)
        {
            var entities = subGrupos.ToListEmptyWhenNull();

            if (entities.Any())
                return entities.Select(ProjectedAsDto);
            else
                return new List<SubGrupoDtoNull>();
        }

        /// <summary>
        /// The DTO's own GrupoDescricao is ignored. The grupoDescricao argument is what the factory
        /// stores, so the rebuilt SubGrupo holds whatever the caller passes.
        /// </summary>
        public static SubGrupo Morfar(this Application.Main.Dto.Cadastros.Grupos.SubGrupoDto subGrupoBaseDto, string grupoDescricao)
        {
            if (!subGrupoBaseDto.Is<SubGrupoDtoNull>())
            {
                return FluentFactory<SubGrupoFactory>.Init()
                                                     .SetarDescricao(subGrupoBaseDto.Descricao)
                                                     .SetarId(subGrupoBaseDto.Id)
                                                     .SetarVersao(subGrupoBaseDto.Versao)
                                                     .SetarAtivo(subGrupoBaseDto.Ativo)
                                                     .SetarGrupoDescricao(grupoDescricao)
                                                     .SetarCodigoContabil(subGrupoBaseDto.CodigoContabil)
                                                     .Criar();
            }
            else
                return null;
        }

        public static IEnumerable<SubGrupo> MorfarCollection(this IEnumerable<SubGrupoDto> subGruposDto, string grupoDescricao)
        {
            // Every element receives the same grupoDescricao, and the deferred Select runs Morfar
            // only when the result is enumerated. A sequence matching IEnumerable<SubGrupoDtoNull>
            // yields null instead of a sequence.
            if (!subGruposDto.Is<IEnumerable<SubGrupoDtoNull>>())
            {
                return subGruposDto.Select(x=>x.Morfar(grupoDescricao));
            }

            return null;
        }
    }
}
