using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items
{
    /// <summary>
    /// An item of a category as the API answers it: the product it sells, its price, status,
    /// position and the system's code for it.
    /// </summary>
    public class Item
    {
        public string id { get; set; }

        public string categoryId { get; set; }

        public string productId { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public Price price { get; set; }
    }
}
