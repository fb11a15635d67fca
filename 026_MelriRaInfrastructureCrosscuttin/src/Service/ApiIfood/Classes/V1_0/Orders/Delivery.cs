using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The delivery of an order: who delivers it (the marketplace or the merchant), the mode, when,
    /// where, the customer's notes and the code the driver gives at pickup.
    /// </summary>
    public class Delivery
    {
        /// <summary>DEFAULT or EXPRESS.</summary>
        public string mode { get; set; }

        /// <summary>IFOOD or MERCHANT.</summary>
        public string deliveredBy { get; set; }

        public DateTime deliveryDateTime { get; set; }

        public string observations { get; set; }

        public string pickupCode { get; set; }

        public Address deliveryAddress { get; set; }

        public string ObterModoEntrega()
        {
            switch (mode)
            {
                case "DEFAULT": return "Padrão";
                case "EXPRESS": return "Expressa";
                default: return mode;
            }
        }

        public string ObterResponsavelEntrega()
        {
            switch (deliveredBy)
            {
                case "IFOOD": return "iFood";
                case "MERCHANT": return "Estabelecimento";
                default: return deliveredBy;
            }
        }
    }
}
