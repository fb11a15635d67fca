using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// An order the customer picks up: the mode and when.
    /// </summary>
    public class Takeout
    {
        /// <summary>DEFAULT (at the counter) or PICKUP_AREA.</summary>
        public string mode { get; set; }

        public DateTime takeoutDateTime { get; set; }

        public string ObterModoRetirada()
        {
            switch (mode)
            {
                case "DEFAULT": return "No balcão";
                case "PICKUP_AREA": return "Na área de retirada";
                default: return mode;
            }
        }
    }
}
