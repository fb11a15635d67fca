namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// An item of a wallet charge.
    /// </summary>
    public class ItemCobrancaShipay
    {
        public string item_title { get; set; }

        public decimal quantity { get; set; }

        public decimal unit_price { get; set; }
    }
}
