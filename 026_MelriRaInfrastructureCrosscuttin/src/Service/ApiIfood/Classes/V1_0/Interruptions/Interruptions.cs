namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Interruptions
{
    /// <summary>
    /// An interruption of a merchant: the period the store is closed.
    /// </summary>
    public class Interruptions
    {
        public string id { get; set; }

        public string description { get; set; }

        public string start { get; set; }

        public string end { get; set; }
    }
}
