/*
 * Describes where a market item sits in the store as department, category and subcategory strings,
 * serialized under those names. Criar starts a chain in which each Com method sets one field and
 * returns the same object, so the result can be passed straight to
 * CreateItemApiDetails.ComCategorization.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// Where a market item sits in the store's departments: department, category and subcategory.
    /// </summary>
    public class CreateItemApiCategorization
    {
        public static CreateItemApiCategorization Criar()
        {
            return new CreateItemApiCategorization();
        }

        public string department { get; set; }

        public string category { get; set; }

        public string subCategory { get; set; }

        public CreateItemApiCategorization ComDepartment(string valor)
        {
            department = valor;
            return this;
        }

        public CreateItemApiCategorization ComCategory(string valor)
        {
            category = valor;
            return this;
        }

        public CreateItemApiCategorization ComSubCategory(string valor)
        {
            subCategory = valor;
            return this;
        }
    }
}
