/*
 * Converts promotion day entries, each a day with a start and end time, between DiaPromocao and
 * DiaPromocaoDto, singly and as collections. Null or empty collections map to Enumerable.Empty,
 * and the single-item methods do no null check.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Promocoes
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class DiaPromocaoProjection
    {
        public static DiaPromocaoDto ProjectedAsDto(this DiaPromocao dia)
        {
            // dia must be non-null. The text fields use day/month/four-digit year and 24-hour
            // hours:minutes. In a custom format, '/' and ':' are the current culture's separators,
            // so the text can vary by culture.
            return new DiaPromocaoDto
            {
                HoraVigenciaFinal = dia.HoraVigenciaFinal,
                HoraVigenciaInicial = dia.HoraVigenciaInicial,
                Dia = dia.Dia,
                HoraVigenciaInicialToText = dia.HoraVigenciaInicial.ToString("dd/MM/yyyy HH:mm"),
                HoraVigenciaFinalToText = dia.HoraVigenciaFinal.ToString("dd/MM/yyyy HH:mm"),
            };
        }

        public static IEnumerable<DiaPromocaoDto> ProjectedAsCollectionDto(this IEnumerable<DiaPromocao> dias)
        {
            var diasIterator = dias.ToListEmptyWhenNull();

            if (!diasIterator.Any())
            {
                return Enumerable.Empty<DiaPromocaoDto>();
            }

            return diasIterator.Select(ProjectedAsDto);
        }

        public static DiaPromocao Morfar(this DiaPromocaoDto dto)
        {
            // dto must be non-null. Only Dia and the two times are read back; the ToText fields
            // are ignored.
            return DiaPromocao.Criar()
                .ComDia(dto.Dia)
                .ComHoraVigenciaFinal(dto.HoraVigenciaFinal)
                .ComHoraVigenciaInicial(dto.HoraVigenciaInicial);
        }

        public static IEnumerable<DiaPromocao> MorfarCollection(this IEnumerable<DiaPromocaoDto> dtos)
        {
            var itemsIterator = dtos.ToListEmptyWhenNull();

            if (!itemsIterator.Any())
            {
                return Enumerable.Empty<DiaPromocao>();
            }

            return itemsIterator.Select(Morfar);
        }
    }
}
