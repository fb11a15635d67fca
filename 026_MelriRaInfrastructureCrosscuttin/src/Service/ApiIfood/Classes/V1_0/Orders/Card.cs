namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A card payment: the card brand.
    /// </summary>
    public class Card
    {
        public string brand { get; set; }
    }
}
