using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events
{
    /// <summary>
    /// An order event polled from the marketplace: its id (to acknowledge it), the event code
    /// (fullCode, such as PLACED or CONFIRMED), the order it is about and free metadata (a JSON
    /// object, such as the driver's name on ASSIGN_DRIVER).
    /// </summary>
    public class Event
    {
        public string id { get; set; }

        public string code { get; set; }

        public string fullCode { get; set; }

        public string orderId { get; set; }

        public string merchantId { get; set; }

        public DateTime createdAt { get; set; }

        public object metadata { get; set; }
    }
}
