namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// A key and value the system attaches to a product to find it again.
    /// </summary>
    public class TagProduct
    {
        public string key { get; set; }

        public string value { get; set; }
    }
}
