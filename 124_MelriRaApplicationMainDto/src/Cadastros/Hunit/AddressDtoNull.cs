/*
 * Empty address whose street, zipcode, city and country always read as empty strings; GuestDto
 * uses it as its default address.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class AddressDtoNull : AddressDto
    {
        public override string Street => string.Empty;
        public override string Zipcode => string.Empty;
        public override string City => string.Empty;
        public override string Country => string.Empty;
    }
}
