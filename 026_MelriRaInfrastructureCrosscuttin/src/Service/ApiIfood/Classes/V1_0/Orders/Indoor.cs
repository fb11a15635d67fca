using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// An order eaten at the store: the mode, the table, when, and the customer's notes.
    /// </summary>
    public class Indoor
    {
        /// <summary>DEFAULT (served at the table) or PLACE (picked up at the counter).</summary>
        public string mode { get; set; }

        public string table { get; set; }

        public DateTime deliveryDateTime { get; set; }

        public string observations { get; set; }

        public string ObterModoRetiradaConsumoInterno()
        {
            switch (mode)
            {
                case "DEFAULT": return "Na mesa";
                case "PLACE": return "No balcão";
                default: return mode;
            }
        }
    }
}
