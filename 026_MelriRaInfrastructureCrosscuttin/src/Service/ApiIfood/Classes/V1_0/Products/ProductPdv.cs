namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// The point-of-sale data of a product: the code it has in the store's system and the stock
    /// the store reported.
    /// </summary>
    public class ProductPdv
    {
        public string integrationCode { get; set; }

        public int stockDisponivel { get; set; }
    }
}
