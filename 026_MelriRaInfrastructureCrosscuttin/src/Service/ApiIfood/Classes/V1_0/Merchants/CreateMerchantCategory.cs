namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Merchants
{
    /// <summary>
    /// A category of the merchant's store to create: its number, status and whether it is available.
    /// </summary>
    public class CreateMerchantCategory
    {
        public int categoryId { get; set; }

        public string status { get; set; }

        public bool available { get; set; }
    }
}
