/*
 * Holds a guest's name, email, document, phone and address data, with a fluent API for filling
 * them in. Criar returns an empty instance, and each Com method assigns one value on the instance
 * it is called on. It then calls Build, which returns a new Guest carrying all twelve current
 * values. A chain therefore moves to a fresh object at every step, but every object it passes
 * through also keeps the value that was set on it.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    /// <summary>
    /// Public setters let any caller change the values directly, without going through the Com
    /// methods.
    /// </summary>
    public class Guest
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Guest()
        {
        }
        /// <summary>
        /// Private, so a populated instance can only come from Build inside this class. Every
        /// property is assigned by its parameter name, not by position, so the order of the
        /// assignments below does not matter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Guest(string firstName, string lastName, string email, string documentType, string documentNumber, string phone, string address, string street, string zipCode, string city, string country, Address addressNovo)
        {
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Email = email;
            this.Zipcode = zipCode;
            this.DocumentType = documentType;
            this.City = city;
            this.Address = address;
            this.Street = street;
            this.DocumentNumber = documentNumber;
            this.Phone = phone;
            this.Country = country;
            this.AddressNovo = addressNovo;
        }

        /// <summary>
        /// All properties are virtual and start as null when the object comes from Criar.
        /// </summary>
        public virtual string FirstName { get; set; }
        public virtual string LastName { get; set; }
        public virtual string Email { get; set; }
        public virtual string DocumentType { get; set; }
        public virtual string DocumentNumber { get; set; }
        public virtual string Phone { get; set; }
        /// <summary>
        /// Structured address object, kept separately from the string Address, Street, Zipcode,
        /// City and Country fields. The Com methods never sync it with those string fields.
        /// </summary>
        public virtual Address AddressNovo { get; set; }
        public virtual string Address { get; set; }
        public virtual string Street { get; set; }
        public virtual string Zipcode { get; set; }
        public virtual string City { get; set; }
        public virtual string Country { get; set; }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Guest Build()
        {
            // Argument order must match the private constructor's parameter list. A new property
            // must be added both here and there, or every Com call will drop it from the returned
            // copy. The copy is shallow, so the original and the copy share the same AddressNovo
            // reference.
            return new Guest(this.FirstName, this.LastName, this.Email, this.DocumentType, this.DocumentNumber, this.Phone, this.Address, this.Street, this.Zipcode, this.City, this.Country, this.AddressNovo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Guest Criar()
        {
            // Uses the parameterless constructor, so all twelve properties are null.
            return new Guest();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComFirstName( string firstName)
        {
            // Mutates this instance before copying it. For example, after g = Criar() and h =
            // g.ComFirstName("Ana"), both g.FirstName and h.FirstName are "Ana". Calling
            // h.ComLastName("Lee") then returns a third object, and g.LastName stays null.
            this.FirstName = firstName;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComLastName( string lastName)
        {
            this.LastName = lastName;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComEmail( string email)
        {
            this.Email = email;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComDocumentType( string documentType)
        {
            this.DocumentType = documentType;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComDocumentNumber( string documentNumber)
        {
            this.DocumentNumber = documentNumber;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComPhone( string phone)
        {
            this.Phone = phone;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComAddressNovo( Address address)
        {
            // Stores the given reference as is, with no copy and no null check.
            this.AddressNovo = address;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComAddress( string address)
        {
            this.Address = address;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComStreet( string street)
        {
            this.Street = street;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComZipcode( string zipcode)
        {
            this.Zipcode = zipcode;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComCity( string city)
        {
            this.City = city;
            return this.Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Guest ComCountry( string country)
        {
            // Same pattern as the other Com methods: assign the value, then return a new copy that
            // includes it.
            this.Country = country;
            return this.Build();
        }
    }
}
