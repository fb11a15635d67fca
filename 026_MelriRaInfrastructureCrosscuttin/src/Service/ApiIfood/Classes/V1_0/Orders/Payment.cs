using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// How an order is paid: the amount already paid online (prepaid), the amount to collect on
    /// delivery (pending) and the methods used.
    /// </summary>
    public class Payment
    {
        public decimal prepaid { get; set; }

        public decimal pending { get; set; }

        public List<PaymentMethod> methods { get; set; }
    }
}
