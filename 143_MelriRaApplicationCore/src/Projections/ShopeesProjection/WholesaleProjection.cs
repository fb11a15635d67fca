/*
 * Maps Shopee wholesale price tiers between Wholesale and WholesaleDto, singly or as collections;
 * the DTO keeps the snake_case names min_count, max_count and unit_price.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class WholesaleProjection
    {
        public static WholesaleDto ProjectedAsDto(this Wholesale wholesale)
        {
            // Values are copied one-to-one with no null check, so the tier passed in must be
            // non-null.
            return new WholesaleDto
            {
                min_count = wholesale.min_count,
                max_count = wholesale.max_count,
                unit_price = wholesale.unit_price
            };
        }

        public static IEnumerable<WholesaleDto> ProjectedAsCollectionDto(this IEnumerable<Wholesale> wholesale)
        {
            var lista = wholesale.ToListEmptyWhenNull();

            // A null or empty source gives Enumerable.Empty; otherwise the tiers are mapped
            // lazily.
            return !lista.Any()
                ? Enumerable.Empty<WholesaleDto>()
                : lista.Select(ProjectedAsDto);
        }

        public static Wholesale Morfar(this WholesaleDto dto)
        {
            // The snake_case fields map to ComMinimo, ComMaximo and ComPreco in that order; no
            // check is made that min_count is not above max_count.
            return Wholesale.Criar()
                           .ComMinimo(dto.min_count)
                           .ComMaximo(dto.max_count)
                           .ComPreco(dto.unit_price);
        }

        public static IEnumerable<Wholesale> MorfarCollection(this IEnumerable<WholesaleDto> dtos)
        {
            var lista = dtos.ToListEmptyWhenNull();

            return !lista.Any()
                 ? Enumerable.Empty<Wholesale>()
                 : lista.Select(Morfar);
        }
    }
}
