namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A reason the merchant may give to cancel an order: its code and text.
    /// </summary>
    public class CancelationReasons
    {
        public string cancelCodeId { get; set; }

        public string description { get; set; }
    }
}
