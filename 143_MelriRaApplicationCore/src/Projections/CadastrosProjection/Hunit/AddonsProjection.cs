/*
 * Maps the Addons wrapper, which holds a nested Addon sequence, between domain and DTO form. Each
 * direction hands the inner list to AddonProjection's collection methods, chosen by the element
 * type of the Addon property, so empty handling of the inner list follows those methods.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class AddonsProjection
    {
        /// <summary>
        /// A null addon argument throws here when its Addon property is read.
        /// </summary>
        public static AddonsDto ProjectedAsDto(this Addons addon)
        {
            return new AddonsDto
            {
                Addon = addon.Addon.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<AddonsDto> ProjectedAsCollectionDto(this IEnumerable<Addons> addons)
        {
            var list = addons.ToListEmptyWhenNull();

            if (!list.Any())
            {
                return Enumerable.Empty<AddonsDto>();
            }

            return list.Select(ProjectedAsDto);
        }

        public static Addons Morfar(this AddonsDto dto)
        {
            return Addons.Criar()
                .ComAddon(dto.Addon.MorfarCollection());
        }

        /// <summary>
        /// Morfar runs lazily over the original sequence each time the result is enumerated.
        /// </summary>
        public static IEnumerable<Addons> MorfarCollection(this IEnumerable<AddonsDto> addons)
        {
            if (addons.ToListEmptyWhenNull().Any())
            {
                return addons.Select(Morfar);
            }

            return Enumerable.Empty<Addons>();
        }
    }
}
