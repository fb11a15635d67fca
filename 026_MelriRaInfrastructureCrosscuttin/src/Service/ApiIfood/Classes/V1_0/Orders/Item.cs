using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A line of an order: the product (external code as the merchant registered it, or its EAN),
    /// the quantity and prices, the customer's notes and the options chosen with it.
    /// </summary>
    public class Item
    {
        public int index { get; set; }

        public string id { get; set; }

        public string uniqueId { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string ean { get; set; }

        public string unit { get; set; }

        public decimal quantity { get; set; }

        public decimal unitPrice { get; set; }

        public decimal optionsPrice { get; set; }

        public decimal totalPrice { get; set; }

        public decimal price { get; set; }

        public string observations { get; set; }

        public List<Option> options { get; set; }
    }
}
