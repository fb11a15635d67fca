namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Merchants
{
    /// <summary>
    /// The new name of a product of the merchant.
    /// </summary>
    public class UpdateProductMerchantName
    {
        public string name { get; set; }
    }
}
