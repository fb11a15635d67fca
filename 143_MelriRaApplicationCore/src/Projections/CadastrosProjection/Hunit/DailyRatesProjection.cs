/*
 * Converts DailyRates aggregates to DailyRatesDto objects and back, handing the inner DailyRate
 * collection to the collection projection for its element type in each direction. Both collection
 * methods return an empty sequence when the input has no items. Otherwise they map lazily with
 * Select, so each element is converted only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class DailyRatesProjection
    {
        public static DailyRatesDto ProjectedAsDto(this DailyRates dailyRate)
        {
            return new DailyRatesDto
                {
                    DailyRate = dailyRate.DailyRate.ProjectedAsCollectionDto()
                };
        }

        public static IEnumerable<DailyRatesDto> ProjectedAsCollectionDto(this IEnumerable<DailyRates> addons)
        {
            var collection = addons.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<DailyRatesDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static DailyRates Morfar(this DailyRatesDto dto)
        {
            return DailyRates
                .Criar()
                .ComDailyRate(dto.DailyRate.MorfarCollection());
        }

        public static IEnumerable<DailyRates> MorfarCollection(this IEnumerable<DailyRatesDto> rooms)
        {
            // The list copy is used only for the emptiness test; Select then maps the original
            // rooms argument.
            return !rooms.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<DailyRates>()
                : rooms.Select(Morfar);
        }
    }
}
