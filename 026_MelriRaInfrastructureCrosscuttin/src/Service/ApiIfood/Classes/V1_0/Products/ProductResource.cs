namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// A resource (sellable form) of a product, with its external code.
    /// </summary>
    public class ProductResource
    {
        public string id { get; set; }

        public string externalCode { get; set; }
    }
}
