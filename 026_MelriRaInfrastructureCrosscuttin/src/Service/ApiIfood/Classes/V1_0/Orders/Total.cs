namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The amounts of an order: items, delivery fee, discounts (benefits), additional fees and the
    /// amount the customer pays.
    /// </summary>
    public class Total
    {
        public decimal subTotal { get; set; }

        public decimal deliveryFee { get; set; }

        public decimal benefits { get; set; }

        public decimal additionalFees { get; set; }

        public decimal orderAmount { get; set; }
    }
}
