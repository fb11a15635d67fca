namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// The stock the marketplace shows for a product.
    /// </summary>
    public class ProductStock
    {
        public int quantity { get; set; }
    }
}
