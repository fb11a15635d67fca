/*
 * Converts between the Alta domain object and AltaDto in both directions, for single items and for
 * sequences. ProjectedAsDto and ProjectedAsCollectionDto go from domain to DTO and fall back to
 * AltaDtoNull instances when there is nothing to map. Morfar and MorfarCollection go back through
 * the AltaFactory fluent builder and return null for an AltaDtoNull. The collection methods pass
 * the single-item methods to Select, so each element follows the single-item rules.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class AltaProjection
    {
        /// <summary>
        /// A missing Alta yields an AltaDtoNull rather than null, so callers such as
        /// InternacaoProjection can assign the result straight to a DTO property.
        /// </summary>
        public static AltaDto ProjectedAsDto(this Alta alta)
        {
            if (alta.IsNull()) return new AltaDtoNull();
            if (!alta.IsNull())
            {
                return new AltaDto
                {
                    VeterinarioReferencia = alta.VeterinarioReferencia.ToStringEmptyWhenDefault(),
                    DataHora = alta.DataHora,
                    Relatorio = alta.Relatorio.ToStringEmptyWhenNull(),
                    Usuario = alta.Usuario.ToStringEmptyWhenNull()
                };
            }
            return new AltaDtoNull();
        }

        public static Alta Morfar(this AltaDto altaDto)
        {
            // Only a DTO that is not an AltaDtoNull is rebuilt; the setters chain on the builder
            // and Criar produces the Alta.
            if (!altaDto.Is<AltaDtoNull>())
            {
                return FluentFactory<AltaFactory>.Init()
                                                  .SetarVeterinarioReferencia(altaDto.VeterinarioReferencia)
                                                  .SetarDataHora(altaDto.DataHora)
                                                  .SetarRelatorio(altaDto.Relatorio)
                                                  .SetarUsuario(altaDto.Usuario)
                                                  .Criar();
            }
            return null;
        }

        public static IEnumerable<Alta> MorfarCollection(this IEnumerable<AltaDto> altasDto)
        {
            // The list is used only to test for elements; Select then runs lazily over the
            // original sequence, so each Morfar call happens only when the result is enumerated.
            return altasDto.ToListEmptyWhenNull().Any() ?
                altasDto.Select(Morfar) :
                Enumerable.Empty<Alta>();
        }

        public static IEnumerable<AltaDto> ProjectedAsCollectionDto(this IEnumerable<Alta> altas)
        {
            var alts = altas.ToListEmptyWhenNull();
            // An empty or missing input yields an empty List<AltaDtoNull>, which is returned as
            // IEnumerable<AltaDto> through covariance.
            return alts.Any() ?
                alts.Select(ProjectedAsDto) :
                new List<AltaDtoNull>();
        }
    }
}
