namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses
{
    /// <summary>
    /// The status of one operation (such as delivery) of a merchant: its state and whether the
    /// store is taking orders through it.
    /// </summary>
    public class Status
    {
        public string operation { get; set; }

        public string state { get; set; }

        public bool available { get; set; }

        public StatusMessage message { get; set; }
    }
}
