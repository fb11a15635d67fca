using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The window a scheduled order is to be delivered in.
    /// </summary>
    public class Schedule
    {
        public DateTime deliveryDateTimeStart { get; set; }

        public DateTime deliveryDateTimeEnd { get; set; }
    }
}
