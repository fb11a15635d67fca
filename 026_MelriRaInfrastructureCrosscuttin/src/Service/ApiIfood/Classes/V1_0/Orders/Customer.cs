namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The customer of an order and how many orders they have placed at this store.
    /// </summary>
    public class Customer
    {
        public string id { get; set; }

        public string name { get; set; }

        public string documentNumber { get; set; }

        public int ordersCountOnMerchant { get; set; }

        public Phone phone { get; set; }
    }
}
