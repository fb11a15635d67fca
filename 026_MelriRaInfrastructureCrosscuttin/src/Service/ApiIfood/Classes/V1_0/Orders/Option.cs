using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// An option chosen with an order item (a complement or a note), with its price and the
    /// customizations chosen within it.
    /// </summary>
    public class Option
    {
        public int index { get; set; }

        public string id { get; set; }

        public string name { get; set; }

        public string groupName { get; set; }

        public string externalCode { get; set; }

        public string ean { get; set; }

        public string unit { get; set; }

        public decimal quantity { get; set; }

        public decimal unitPrice { get; set; }

        public decimal addition { get; set; }

        public decimal price { get; set; }

        public List<Customizations> customizations { get; set; }
    }
}
