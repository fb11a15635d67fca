/*
 * Converts indirect-cost incidence entities to DTOs and back. A null entity projects to an
 * IncidenciaCustoIndiretoDtoNull. Otherwise the description is copied, empty when null, before the
 * DTO and entity go to a DTO-side ProjectedAsDto overload. The collection method projects each
 * element lazily, and Morfar passes description, active flag, id and version to
 * IncidenciaCustoIndiretoFactory.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCustoIndireto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasCustoIndiretos
{
    public static class IncidenciaCustoIndiretoProjection
    {
        public static IncidenciaCustoIndiretoDto ProjectedAsDto(this IncidenciaCustoIndireto incidencia)
        {
            // The cast to the base DTO type lets the null-object instance and the filled DTO share
            // one conditional expression.
            return
                incidencia.IsNull()
                    ? new IncidenciaCustoIndiretoDtoNull() as IncidenciaCustoIndiretoDto
                    : new IncidenciaCustoIndiretoDto
                      {
                          Descricao = incidencia.Descricao.ToStringEmptyWhenNull()
                      }.ProjectedAsDto(incidencia);
        }
        public static IEnumerable<IncidenciaCustoIndiretoDto> ProjectedAsCollectionDto(this IEnumerable<IncidenciaCustoIndireto> incidencias)
        {
            var incidenciasList = incidencias.ToListEmptyWhenNull();
            // The input is copied to a list once before Any and Select, so it is enumerated only
            // that once here. An empty list returns Enumerable.Empty of the null-object type.
            return incidenciasList.Any() ?
                       incidenciasList.Select(ProjectedAsDto) :
                       Enumerable.Empty<IncidenciaCustoIndiretoDtoNull>();
        }
        public static IncidenciaCustoIndireto Morfar(this IncidenciaCustoIndiretoDto dto)
        {
            // The null-object DTO maps to a null entity. Any other DTO goes through the factory,
            // and Criar produces the result.
            return dto.Is<IncidenciaCustoIndiretoDtoNull>()
                       ? (IncidenciaCustoIndireto)null
                       : FluentFactory<IncidenciaCustoIndiretoFactory>.Init()
                                                                      .SetarDescricao(dto.Descricao)
                                                                      .SetarAtivo(dto.Ativo)
                                                                      .SetarId(dto.Id)
                                                                      .SetarVersao(dto.Versao)
                                                                      .Criar();
        }
    }
}
