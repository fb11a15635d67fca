namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A fee charged on an order besides the items and delivery, such as the small-order fee.
    /// </summary>
    public class AdditionalFee
    {
        /// <summary>SMALL_ORDER_FEE or another fee code.</summary>
        public string type { get; set; }

        public string description { get; set; }

        public decimal value { get; set; }

        public string ObterTipo()
        {
            switch (type)
            {
                case "SMALL_ORDER_FEE": return "Taxa de pedido mínimo";
                default: return string.IsNullOrWhiteSpace(description) ? type : description;
            }
        }
    }
}
