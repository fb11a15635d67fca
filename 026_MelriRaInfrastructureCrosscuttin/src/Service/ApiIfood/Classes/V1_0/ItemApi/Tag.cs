namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// A key and value the system attaches to an item to find it again.
    /// </summary>
    public class Tag
    {
        public string key { get; set; }

        public string value { get; set; }
    }
}
