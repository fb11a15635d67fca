using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The phone to reach the customer: a number and, when the marketplace masks it, the localizer
    /// code to give when calling and until when it is valid.
    /// </summary>
    public class Phone
    {
        public string number { get; set; }

        public string localizer { get; set; }

        public DateTime? localizerExpiration { get; set; }

        public override string ToString()
        {
            return string.IsNullOrWhiteSpace(localizer) ? number ?? string.Empty : $"{number} ID: {localizer}";
        }
    }
}
