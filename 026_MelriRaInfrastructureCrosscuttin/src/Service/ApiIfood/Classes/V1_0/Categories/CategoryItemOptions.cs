using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// An option within an item's option group: the product it sells, its price, status and the
    /// times it is offered.
    /// </summary>
    public class CategoryItemOptions
    {
        public string id { get; set; }

        public string productId { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        [JsonProperty("price")]
        public Price Price { get; set; }

        public List<Shift> shifts { get; set; }

        [JsonIgnore]
        public Price price { get => Price; set => Price = value; }
    }
}
