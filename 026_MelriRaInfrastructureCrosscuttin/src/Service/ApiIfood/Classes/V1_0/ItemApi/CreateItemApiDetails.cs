/*
 * Holds the descriptive part of a market item and is filled by chaining Criar with the Com
 * methods, each returning the same object. It nests a CreateItemApiCategorization and is attached
 * to an item through CreateItemApiItem.ComDetails.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// Details of a market item: brand, description, categorization and whether it is near expiration.
    /// </summary>
    public class CreateItemApiDetails
    {
        public static CreateItemApiDetails Criar()
        {
            return new CreateItemApiDetails();
        }

        public string brand { get; set; }

        public string description { get; set; }

        /// <summary>
        /// Being a bool, it is serialized as false unless ComNearExpiration sets it.
        /// </summary>
        public bool nearExpiration { get; set; }

        public CreateItemApiCategorization categorization { get; set; }

        public CreateItemApiDetails ComBrand(string valor)
        {
            brand = valor;
            return this;
        }

        public CreateItemApiDetails ComDescription(string valor)
        {
            description = valor;
            return this;
        }

        public CreateItemApiDetails ComNearExpiration(bool valor)
        {
            nearExpiration = valor;
            return this;
        }

        public CreateItemApiDetails ComCategorization(CreateItemApiCategorization valor)
        {
            categorization = valor;
            return this;
        }
    }
}
