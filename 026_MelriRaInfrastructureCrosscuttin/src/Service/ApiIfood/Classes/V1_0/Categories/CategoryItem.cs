using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// An item of a category: the product it sells, its price, position, status, the times it is
    /// offered and its option groups.
    /// </summary>
    public class CategoryItem
    {
        public string id { get; set; }

        public string itemId { get; set; }

        public string productId { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public Price price { get; set; }

        public List<Shift> shifts { get; set; }

        public List<CategoryItemOptionGroups> optionGroups { get; set; }
    }
}
