/*
 * Maps a Guest aggregate to a GuestDto, and rebuilds a Guest from a GuestDto through the fluent
 * Criar/Com builder. On the way out, every text field goes through ToStringOrEmpty and the nested
 * AddressNovo is projected by its own method. On the way in, each DTO value is handed to its
 * matching Com method. The collection method checks the list for items first and returns an empty
 * sequence when there are none.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class GuestProjection
    {
        public static GuestDto ProjectedAsDto(this Guest guest)
        {
            return new GuestDto
                {
                    AddressNovo = guest.AddressNovo.IsNull() ? new AddressDtoNull() as AddressDto : guest.AddressNovo?.ProjectedAsDto(),
                    DocumentNumber = guest.DocumentNumber.ToStringOrEmpty(),
                    DocumentType = guest.DocumentType.ToStringOrEmpty(),
                    Email = guest.Email.ToStringOrEmpty(),
                    FirstName = guest.FirstName.ToStringOrEmpty(),
                    LastName = guest.LastName.ToStringOrEmpty(),
                    Phone = guest.Phone.ToStringOrEmpty(),
                    Address = guest.Address.ToStringOrEmpty(),
                    City = guest.City.ToStringOrEmpty(),
                    Country = guest.Country.ToStringOrEmpty(),
                    Street = guest.Street.ToStringOrEmpty(),
                    Zipcode = guest.Zipcode.ToStringOrEmpty()
                };
        }

        public static IEnumerable<GuestDto> ProjectedAsCollectionDto(this IEnumerable<Guest> guest)
        {
            var collection = guest.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<GuestDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static Guest Morfar(this GuestDto dto)
        {
            return Guest
                .Criar()
                .ComDocumentNumber(dto.DocumentNumber)
                .ComDocumentType(dto.DocumentType)
                .ComEmail(dto.Email)
                .ComFirstName(dto.FirstName)
                .ComLastName(dto.LastName)
                .ComPhone(dto.Phone)
                .ComAddressNovo(dto.AddressNovo?.Morfar())
                .ComAddress(dto.Address)
                .ComStreet(dto.Street)
                .ComZipcode(dto.Zipcode)
                .ComCity(dto.City)
                .ComCountry(dto.Country);
        }
    }
}
