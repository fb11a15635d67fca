/*
 * Projects SubGrupo entities, singly or as a sequence, into mobile DTOs carrying the description
 * and group description. The DTO is then passed through ProjectedAsDto and cast back.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class SubGrupoMobileProjection
    {
        public static SubGrupoMobileDto ProjectedAsMobileDto(this SubGrupo subGrupo)
        {
            // Null input gives an empty DTO and bypasses ProjectedAsDto.
            if (subGrupo.IsNull()) return new SubGrupoMobileDto();
            return (SubGrupoMobileDto)new SubGrupoMobileDto
            {
                Descricao = subGrupo.Descricao,
                GrupoDescricao = subGrupo.GrupoDescricao
            }.ProjectedAsDto(subGrupo);
        }
        /// <summary>
        /// The input is materialized once, and null or empty input gives an empty sequence. The
        /// Select is deferred, so each subgroup is projected only when the result is enumerated.
        /// </summary>
        public static IEnumerable<SubGrupoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<SubGrupo> subGrupos)
        {
            var subGruposResult = subGrupos.ToListEmptyWhenNull();
            if (!subGruposResult.Any()) return Enumerable.Empty<SubGrupoMobileDto>();
            return subGruposResult.Select(ProjectedAsMobileDto);
        }
    }
}
