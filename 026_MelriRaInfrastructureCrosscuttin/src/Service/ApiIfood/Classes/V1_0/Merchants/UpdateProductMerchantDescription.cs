namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Merchants
{
    /// <summary>
    /// The new description of a product of the merchant.
    /// </summary>
    public class UpdateProductMerchantDescription
    {
        public string description { get; set; }
    }
}
