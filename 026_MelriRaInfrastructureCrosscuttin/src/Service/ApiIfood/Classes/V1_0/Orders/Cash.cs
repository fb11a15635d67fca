namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A payment in cash on delivery: the note the customer will pay with, to bring change for.
    /// </summary>
    public class Cash
    {
        public decimal changeFor { get; set; }
    }
}
