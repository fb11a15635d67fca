/*
 * Maps DailyRate entries, a date with its total value, between the domain type and DailyRateDto,
 * individually or as sequences, in the same pattern as the other projections in this namespace.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class DailyRateProjection
    {
        public static DailyRateDto ProjectedAsDto(this DailyRate dailyRate)
        {
            return new DailyRateDto
            {
                Date = dailyRate.Date,
                TotalValue = dailyRate.TotalValue
            };
        }

        /// <summary>
        /// Non-empty input gives a deferred Select over the list from ToListEmptyWhenNull, so
        /// ProjectedAsDto runs again on each enumeration and a null element throws only then.
        /// </summary>
        public static IEnumerable<DailyRateDto> ProjectedAsCollectionDto(this IEnumerable<DailyRate> addons)
        {
            var list = addons.ToListEmptyWhenNull();

            if (!list.Any())
            {
                return Enumerable.Empty<DailyRateDto>();
            }

            return list.Select(ProjectedAsDto);
        }

        public static DailyRate Morfar(this DailyRateDto dto)
        {
            // Date and TotalValue are copied straight back through the Criar and Com chain, so a
            // round trip keeps both values.
            return DailyRate.Criar()
                .ComDate(dto.Date)
                .ComTotalValue(dto.TotalValue);
        }

        public static IEnumerable<DailyRate> MorfarCollection(this IEnumerable<DailyRateDto> rooms)
        {
            if (rooms.ToListEmptyWhenNull().Any())
            {
                return rooms.Select(Morfar);
            }

            return Enumerable.Empty<DailyRate>();
        }
    }
}
