/*
 * Converts holiday entities to DTOs and back. A null entity becomes a FeriadoDtoNull; otherwise
 * ProjectedAsDto copies the holiday fields, then hands the new DTO and the entity to a DTO-side
 * ProjectedAsDto overload and returns what that gives. ProjectedAsCollectionDto runs that for each
 * element. Morfar rebuilds an entity through FeriadoFactory and takes the company reference from
 * its caller, since it is not read from the DTO.
 */
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Feriados
{
    public static class FeriadoProjection
    {
        public static FeriadoDto ProjectedAsDto(this Feriado feriado)
        {
            // Casting the null-object branch to FeriadoDto gives both sides of the conditional the
            // same type; Descricao passes through ToStringEmptyWhenNull before it is assigned.
            return
                feriado.IsNull()
                    ? new FeriadoDtoNull() as FeriadoDto
                    : new FeriadoDto
                      {
                          Descricao = feriado.Descricao.ToStringEmptyWhenNull(),
                          Anualmente = feriado.Anualmente,
                          DataInicial = feriado.DataInicial,
                          DataFinal = feriado.DataFinal
                      }.ProjectedAsDto(feriado);
        }

        public static IEnumerable<FeriadoDto> ProjectedAsCollectionDto(this IEnumerable<Feriado> feriados)
        {
            var feriadosList = feriados.ToListEmptyWhenNull();
            // Select is deferred, so each DTO is built only when the result is enumerated. A null
            // or empty input gives an empty List<FeriadoDtoNull>, which is returned as
            // IEnumerable<FeriadoDto> through covariance.
            return
                feriadosList.Any() ? feriadosList.Select(ProjectedAsDto) : new List<FeriadoDtoNull>();
        }

        public static Feriado Morfar(this FeriadoDto feriadoDto, string empresaReferencia)
        {
            // A FeriadoDtoNull maps back to a null entity, not a factory-built one.
            return
                feriadoDto.Is<FeriadoDtoNull>()
                    ? (Feriado) null
                    : FluentFactory<FeriadoFactory>.Init()
                        .SetarDescricao(feriadoDto.Descricao)
                        .SetarAnualmente(feriadoDto.Anualmente)
                        .SetarDataInicial(feriadoDto.DataInicial)
                        .SetarDataFinal(feriadoDto.DataFinal)
						.SetarEmpresaReferencia(empresaReferencia)
                        .SetarId(feriadoDto.Id)
                        .SetarAtivo(feriadoDto.Ativo)
                        .SetarVersao(feriadoDto.Versao)
                        .Criar();
        }
    }
}
