
/*
 * Describes a postal address made of four string parts and filled through a fluent chain. Criar
 * returns an instance with every part null, and each Com method writes one part on its receiver
 * and returns a new instance copied by Build. Each step of a chain therefore gets the latest copy,
 * while earlier instances keep only the parts set on them.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class Address
    {

        #region Propriedades

        public virtual string Street { get; set; }
        public virtual string Zipcode { get; set; }
        public virtual string City { get; set; }
        public virtual string Country { get; set; }

        #endregion

        #region Construtores

        private Address()
        {
        }

        private Address(string street, string zipCode, string city, string country)
        {
            this.Street = street;
            this.Zipcode = zipCode;
            this.City = city;
            this.Country = country;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Copies all four parts through the private constructor; a part added to the class must
        /// also be passed here, or copies will drop it.
        /// </summary>
        protected virtual Address Build()
        {
            return new Address(this.Street, this.Zipcode, this.City, this.Country);
        }

        public static Address Criar()
        {            
            return new Address();
        }

        public virtual Address ComStreet(string street)
        {
            this.Street = street;
            return this.Build();
        }

        public virtual Address ComZipcode(string zipcode)
        {
            this.Zipcode = zipcode;
            return this.Build();
        }

        public virtual Address ComCity(string city)
        {
            this.City = city;
            return this.Build();
        }

        public virtual Address ComCountry(string country)
        {
            this.Country = country;
            return this.Build();
        }

        #endregion

    }
}
