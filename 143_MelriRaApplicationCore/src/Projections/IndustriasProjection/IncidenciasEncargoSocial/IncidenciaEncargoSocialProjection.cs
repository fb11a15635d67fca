/*
 * Converts social-charge incidence entities to DTOs and back. Each direction checks for the
 * null-object case first: a null entity gives an IncidenciaEncargoSocialDtoNull, and that DTO maps
 * back to a null entity. The collection method reuses the single-entity projection for each
 * element. Morfar passes description, id, active flag and version to
 * IncidenciaEncargoSocialFactory, then calls Criar.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasEncargoSocial
{
    public static class IncidenciaEncargoSocialProjection
    {
        public static IncidenciaEncargoSocialDto ProjectedAsDto(this IncidenciaEncargoSocial incidenciaEncargoSocial)
        {
            // Descricao is normalised with ToStringEmptyWhenNull, and the DTO-side ProjectedAsDto
            // overload receives the entity along with the new DTO.
            return
                incidenciaEncargoSocial.IsNull()
                    ? new IncidenciaEncargoSocialDtoNull() as IncidenciaEncargoSocialDto
                    : new IncidenciaEncargoSocialDto
                      {
                          Descricao = incidenciaEncargoSocial.Descricao.ToStringEmptyWhenNull()
                      }.ProjectedAsDto(incidenciaEncargoSocial);
        }

        public static IEnumerable<IncidenciaEncargoSocialDto> ProjectedAsCollectionDto(
            this IEnumerable<IncidenciaEncargoSocial> incidencias)
        {
            var incidenciasList = incidencias.ToListEmptyWhenNull();
            // Select runs ProjectedAsDto only when the result is enumerated. A null or empty input
            // returns an empty sequence, never null.
            return
                incidenciasList.Any()
                    ? incidenciasList.Select(ProjectedAsDto)
                    : Enumerable.Empty<IncidenciaEncargoSocialDtoNull>();
        }

        public static IncidenciaEncargoSocial Morfar(this IncidenciaEncargoSocialDto dto)
        {
            // A IncidenciaEncargoSocialDtoNull becomes null instead of an entity.
            return dto.Is<IncidenciaEncargoSocialDtoNull>()
                       ? (IncidenciaEncargoSocial) null
                       : FluentFactory<IncidenciaEncargoSocialFactory>.Init()
                                                                      .SetarDescricao(dto.Descricao)
                                                                      .SetarId(dto.Id)
                                                                      .SetarAtivo(dto.Ativo)
                                                                      .SetarVersao(dto.Versao)
                                                                      .Criar();
        }
    }
}
