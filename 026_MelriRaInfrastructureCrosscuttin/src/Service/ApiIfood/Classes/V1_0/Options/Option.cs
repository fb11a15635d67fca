using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// An option of an option group: the product it sells, its price, status, position and the
    /// system's code for it.
    /// </summary>
    public class Option
    {
        public string id { get; set; }

        public string productId { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public Price price { get; set; }
    }
}
