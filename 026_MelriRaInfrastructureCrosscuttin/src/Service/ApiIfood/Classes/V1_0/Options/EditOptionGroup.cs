namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// The fields of an option group to change: its minimum and maximum choices.
    /// </summary>
    public class EditOptionGroup
    {
        public string id { get; set; }

        public int min { get; set; }

        public int max { get; set; }
    }
}
