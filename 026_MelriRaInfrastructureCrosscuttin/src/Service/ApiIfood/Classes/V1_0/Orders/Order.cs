using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// An order as the marketplace sends it: how and when it is served, the customer, the items,
    /// the totals, the payment and the delivery, takeout, indoor or schedule details.
    /// </summary>
    public class Order
    {
        public string id { get; set; }

        public string displayId { get; set; }

        /// <summary>DELIVERY, TAKEOUT or INDOOR.</summary>
        public string orderType { get; set; }

        /// <summary>IMMEDIATE or SCHEDULED.</summary>
        public string orderTiming { get; set; }

        public string salesChannel { get; set; }

        public DateTime createdAt { get; set; }

        public DateTime preparationStartDateTime { get; set; }

        public string extraInfo { get; set; }

        public Merchant merchant { get; set; }

        public Customer customer { get; set; }

        public List<Item> items { get; set; }

        public List<Benefit> benefits { get; set; }

        public List<AdditionalFee> additionalFees { get; set; }

        public Total total { get; set; }

        public Payment payments { get; set; }

        public Delivery delivery { get; set; }

        public Schedule schedule { get; set; }

        public Indoor indoor { get; set; }

        public Takeout takeout { get; set; }
    }
}
