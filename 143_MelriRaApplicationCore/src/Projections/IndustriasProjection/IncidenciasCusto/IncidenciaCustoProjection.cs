/*
 * Maps cost-incidence entities to DTOs and back. A single entity becomes a DTO, or an
 * IncidenciaCustoDtoNull when IsNull() reports it null. The collection method applies that to each
 * element. Morfar rebuilds the entity from the DTO's description, id, active flag and version
 * through IncidenciaCustoFactory.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasCusto
{
    public static class IncidenciaCustoProjection
    {
        public static IncidenciaCustoDto ProjectedAsDto(this IncidenciaCusto incidenciaCusto)
        {
            // Only Descricao is set here. The DTO and the entity then go to a DTO-side
            // ProjectedAsDto overload, and its return value is the result.
            return
                incidenciaCusto.IsNull()
                    ? new IncidenciaCustoDtoNull() as IncidenciaCustoDto
                    : new IncidenciaCustoDto
                      {
                          Descricao = incidenciaCusto.Descricao.ToStringEmptyWhenNull(),
                      }.ProjectedAsDto(incidenciaCusto);
        }

        public static IEnumerable<IncidenciaCustoDto> ProjectedAsCollectionDto(this
            IEnumerable<IncidenciaCusto> incidencias)
        {
            var incidenciasList = incidencias.ToListEmptyWhenNull();
            // Three entities give three DTOs. Zero entities, or a null input, give an empty
            // sequence typed as the null-object DTO rather than a null reference.
            return incidenciasList.Any() ?
                       incidenciasList.Select(ProjectedAsDto) :
                       Enumerable.Empty<IncidenciaCustoDtoNull>();
        }

        public static IncidenciaCusto Morfar(this IncidenciaCustoDto dto)
        {
            // An IncidenciaCustoDtoNull yields null, so callers get no entity for it.
            return dto.Is<IncidenciaCustoDtoNull>()
                       ? (IncidenciaCusto)null
                       : FluentFactory<IncidenciaCustoFactory>.Init()
                                                              .SetarDescricao(dto.Descricao)
                                                              .SetarId(dto.Id)
                                                              .SetarAtivo(dto.Ativo)
                                                              .SetarVersao(dto.Versao)
                                                              .Criar();
        }
    }
}
