namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses
{
    /// <summary>
    /// Why an operation of a merchant is in its state: a title and a subtitle.
    /// </summary>
    public class StatusMessage
    {
        public string title { get; set; }

        public string subtitle { get; set; }
    }
}
