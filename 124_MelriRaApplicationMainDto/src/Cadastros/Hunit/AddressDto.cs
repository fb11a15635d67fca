/*
 * Holds the four text parts of an address as a serializable DTO, each behind a guard that refuses
 * null on write and on read. The backing fields start as empty strings, so a new instance can be
 * read at once. The properties are virtual, and the KnownType attribute names a derived type for
 * the serializer.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept an AddressDtoNull instance wherever an
    /// AddressDto is declared.
    /// </summary>
    [KnownType(typeof(AddressDtoNull))]
    public class AddressDto : EntityDto
    {
        /// <summary>
        /// Every property here follows the same rule: setting null throws ArgumentNullException,
        /// and reading throws InvalidOperationException if the field is null. An empty string
        /// passes both checks.
        /// </summary>
        public virtual string Street { get { return _street ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Street()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Street()' to null."); _street = value; } }
        public virtual string Zipcode { get { return _zipcode ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Zipcode()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Zipcode()' to null."); _zipcode = value; } }
        public virtual string City { get { return _city ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::City()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::City()' to null."); _city = value; } }
        public virtual string Country { get { return _country ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Country()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Hunit.AddressDto::Country()' to null."); _country = value; } }
        /// <summary>
        /// Empty-string defaults keep the getters from throwing on an instance whose properties
        /// were never set.
        /// </summary>
        private string _street = string.Empty;
        private string _zipcode = string.Empty;
        private string _city = string.Empty;
        private string _country = string.Empty;
    }
}
