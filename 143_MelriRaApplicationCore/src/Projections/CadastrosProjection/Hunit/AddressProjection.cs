/*
 * Converts Address aggregates to DTOs and back. The forward projection passes each text field
 * through ToStringOrEmpty, and the collection projection applies it to every item. Morfar rebuilds
 * an Address through the Criar builder chain, using the DTO values as they are.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class AddressProjection
    {
        public static AddressDto ProjectedAsDto(this Address address)
        {
            return new AddressDto
            {
                City = address.City.ToStringOrEmpty(),
                Country = address.Country.ToStringOrEmpty(),
                Street = address.Street.ToStringOrEmpty(),
                Zipcode = address.Zipcode.ToStringOrEmpty()
            };
        }

        public static IEnumerable<AddressDto> ProjectedAsCollectionDto(this IEnumerable<Address> address)
        {
            // The list is enumerated twice below: once by Any and then again whenever the deferred
            // Select result is enumerated.
            var itens = address.ToListEmptyWhenNull();

            return itens.Any() ? itens.Select(ProjectedAsDto) : Enumerable.Empty<AddressDto>();
        }

        public static Address Morfar(this AddressDto dto)
        {
            // Values are not normalised in this direction, so DTO strings reach the builder
            // unchanged; dto itself must be non-null.
            return Address.Criar().ComCity(dto.City)
                .ComCountry(dto.Country)
                .ComStreet(dto.Street)
                .ComZipcode(dto.Zipcode);
        }
    }
}
