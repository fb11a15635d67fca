/*
 * Guest record with name, contact and identity-document fields plus two address shapes: a
 * structured AddressDto and flat text fields. Every string field defaults to empty and the
 * structured address to an AddressDtoNull, so unset values never read as null. Nothing in the
 * class keeps the two address shapes in step.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(GuestDtoNull))]
    public class GuestDto : EntityDto
    {
        private string firstName = string.Empty;
        private string lastName = string.Empty;
        private string email = string.Empty;
        private string documentType = string.Empty;
        private string documentNumber = string.Empty;
        private string phone = string.Empty;
        /// <summary>
        /// Backs AddressNovo, not Address; the flat Address text is stored in address2.
        /// </summary>
        private AddressDto address = new AddressDtoNull();
        private string address2 = string.Empty;
        private string street = string.Empty;
        private string zipcode = string.Empty;
        private string city = string.Empty;
        private string country = string.Empty;

        public virtual string FirstName
        {
            get => this.firstName;
            set => this.firstName = value;
        }

        public virtual string LastName
        {
            get => this.lastName;
            set => this.lastName = value;
        }

        public virtual string Email
        {
            get => this.email;
            set => this.email = value;
        }

        public virtual string DocumentType
        {
            get => this.documentType;
            set => this.documentType = value;
        }

        public virtual string DocumentNumber
        {
            get => this.documentNumber;
            set => this.documentNumber = value;
        }

        public virtual string Phone
        {
            get => this.phone;
            set => this.phone = value;
        }

        /// <summary>
        /// Structured address, independent of the flat Street, Zipcode, City and Country properties
        /// below; this class never fills those from it.
        /// </summary>
        public virtual AddressDto AddressNovo
        {
            get => this.address;
            set => this.address = value;
        }
        
        /// <summary>
        /// Single-line address text, separate from both AddressNovo and the split fields.
        /// </summary>
        public virtual string Address
        {
            get => this.address2;
            set => this.address2 = value;
        }

        /// <summary>
        /// Street, Zipcode, City and Country each keep their own field, so setting one changes
        /// nothing in AddressNovo.
        /// </summary>
        public virtual string Street
        {
            get => this.street;
            set => this.street = value;
        }

        public virtual string Zipcode
        {
            get => this.zipcode;
            set => this.zipcode = value;
        }

        public virtual string City
        {
            get => this.city;
            set => this.city = value;
        }

        public virtual string Country
        {
            get => this.country;
            set => this.country = value;
        }
    }
}
