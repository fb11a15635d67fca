/*
 * Maps Addon entries, a name with a total value, between the domain type and AddonDto, singly or
 * as sequences. AddonsProjection reuses both collection methods for its nested lists.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class AddonProjection
    {
        /// <summary>
        /// There is no null guard, so a null addon throws when Name is read, and callers must pass
        /// non-null elements.
        /// </summary>
        public static AddonDto ProjectedAsDto(this Addon addon)
        {
            return new AddonDto
            {
                Name = addon.Name,
                TotalValue = addon.TotalValue
            };
        }

        public static IEnumerable<AddonDto> ProjectedAsCollectionDto(this IEnumerable<Addon> addons)
        {
            var list = addons.ToListEmptyWhenNull();

            if (!list.Any())
            {
                return Enumerable.Empty<AddonDto>();
            }

            // Returns a deferred Select over the list, so ProjectedAsDto runs again each time the
            // result is enumerated.
            return list.Select(ProjectedAsDto);
        }

        public static Addon Morfar(this AddonDto dto)
        {
            return Addon.Criar()
                .ComName(dto.Name)
                .ComTotalValue(dto.TotalValue);
        }

        public static IEnumerable<Addon> MorfarCollection(this IEnumerable<AddonDto> adonn)
        {
            if (adonn.ToListEmptyWhenNull().Any())
            {
                return adonn.Select(Morfar);
            }

            return Enumerable.Empty<Addon>();
        }
    }
}
