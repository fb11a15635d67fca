/*
 * Maps work-schedule entities and their day entries to DTOs and back. A schedule projects its
 * DiasTrabalho through the day-level collection method. Morfar rebuilds the days with
 * MorfarCollection before passing them, with the caller's company reference, to
 * JornadaTrabalhoFactory. Neither level has a null-object DTO: empty or null collections give
 * plain empty sequences, and the single-item methods expect a non-null argument.
 */
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.JornadasTrabalho
{
    public static class JornadaTrabalhoProjection
    {
        public static JornadaTrabalhoDto ProjectedAsDto(this JornadaTrabalho jornadaTrabalho)
        {
            // No null check here: DiasTrabalho is read first, so a null schedule throws
            // NullReferenceException. The DTO and entity then go to a DTO-side ProjectedAsDto
            // overload.
            return new JornadaTrabalhoDto
                   {
                       DiasTrabalho = jornadaTrabalho.DiasTrabalho.ProjectedAsCollectionDto()
                   }.ProjectedAsDto(jornadaTrabalho);
        }

        public static IEnumerable<JornadaTrabalhoDto> ProjectedAsCollectionDto(this IEnumerable<JornadaTrabalho> jornadasTrabalho)
        {
            var jornadasTrabalhoList = jornadasTrabalho.ToListEmptyWhenNull();
            // The ProjectedAsDto method group resolves to the JornadaTrabalho overload because the
            // list elements are JornadaTrabalho. An empty input gives an empty sequence.
            return jornadasTrabalhoList.Any() ?
                       jornadasTrabalhoList.Select(ProjectedAsDto) :
                       Enumerable.Empty<JornadaTrabalhoDto>();
        }

        public static JornadaTrabalho Morfar(this JornadaTrabalhoDto jornadaTrabalhoDto, string empresaReferencia)
        {
            // Only the id, the rebuilt days and the company reference are passed to the factory
            // before Criar.
            return
                FluentFactory<JornadaTrabalhoFactory>.Init()
                    .SetarId(jornadaTrabalhoDto.Id)
                    .SetarDiasTrabalho(jornadaTrabalhoDto.DiasTrabalho.MorfarCollection())
					.SetarEmpresaReferencia(empresaReferencia)
                    .Criar();
        }

        public static DiaTrabalhoDto ProjectedAsDto(this DiaTrabalho diaTrabalho)
        {
            // Copies all six day fields directly, HorasDeTrabalho included, with no null check on
            // the day.
            return new DiaTrabalhoDto
                   {
                       DiaSemana = diaTrabalho.DiaSemana,
                       HoraPrimeiraSaida = diaTrabalho.HoraPrimeiraSaida,
                       HoraSegundaSaida = diaTrabalho.HoraSegundaSaida,
                       HoraPrimeiraEntrada = diaTrabalho.HoraPrimeiraEntrada,
                       HoraSegundaEntrada = diaTrabalho.HoraSegundaEntrada,
                       HorasDeTrabalho = diaTrabalho.HorasDeTrabalho
                   };
        }

        public static IEnumerable<DiaTrabalhoDto> ProjectedAsCollectionDto(this IEnumerable<DiaTrabalho> diasTrabalho)
        {
            var diasTrabalhoList = diasTrabalho.ToListEmptyWhenNull();
            // Here ProjectedAsDto resolves to the DiaTrabalho overload. The projection is deferred
            // until enumeration.
            return diasTrabalhoList.Any() ?
                       diasTrabalhoList.Select(ProjectedAsDto) :
                       Enumerable.Empty<DiaTrabalhoDto>();
        }

        public static DiaTrabalho Morfar(this DiaTrabalhoDto diaTrabalhoDto)
        {
            // Built with DiaTrabalho's own builder, not a FluentFactory. The weekday and the four
            // entry and exit times are set, but HorasDeTrabalho is not passed in, so it is not
            // taken from the DTO.
            return DiaTrabalho.Criar()
                              .ComDiaSemana(diaTrabalhoDto.DiaSemana)
                              .ComHoraPrimeiraEntrada(diaTrabalhoDto.HoraPrimeiraEntrada)
                              .ComHoraPrimeiraSaida(diaTrabalhoDto.HoraPrimeiraSaida)
                              .ComHoraSegundaEntrada(diaTrabalhoDto.HoraSegundaEntrada)
                              .ComHoraSegundaSaida(diaTrabalhoDto.HoraSegundaSaida)
                              .Build();
        }

        public static IEnumerable<DiaTrabalho> MorfarCollection(this IEnumerable<DiaTrabalhoDto> diasTrabalho)
        {
            var diasTrabalhoList = diasTrabalho.ToListEmptyWhenNull();
            // Each DTO is turned into a DiaTrabalho only when the returned sequence is enumerated.
            // A null or empty input gives Enumerable.Empty<DiaTrabalho>().
            return diasTrabalhoList.Any() ?
                       diasTrabalhoList.Select(Morfar) :
                       Enumerable.Empty<DiaTrabalho>();
        }
    }
}
