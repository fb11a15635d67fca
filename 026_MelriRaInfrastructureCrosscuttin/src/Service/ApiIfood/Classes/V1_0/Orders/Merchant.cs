namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The store an order was placed at.
    /// </summary>
    public class Merchant
    {
        public string id { get; set; }

        public string name { get; set; }
    }
}
