namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A customization chosen within an option, such as a pizza flavour.
    /// </summary>
    public class Customizations
    {
        public string id { get; set; }

        public string externalCode { get; set; }

        public string name { get; set; }

        public string groupName { get; set; }

        public string type { get; set; }

        public decimal quantity { get; set; }

        public decimal unitPrice { get; set; }

        public decimal addition { get; set; }

        public decimal price { get; set; }
    }
}
