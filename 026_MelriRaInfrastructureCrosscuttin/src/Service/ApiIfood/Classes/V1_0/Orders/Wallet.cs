namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A digital-wallet payment: the wallet name.
    /// </summary>
    public class Wallet
    {
        public string name { get; set; }
    }
}
