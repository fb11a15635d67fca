namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// An image of an item by address; main tells whether it is the item's main image.
    /// </summary>
    public class CreateItemApiImage
    {
        public string url { get; set; }

        public bool main { get; set; }

        public CreateItemApiImage(string url, bool main = true)
        {
            this.url = url;
            this.main = main;
        }
    }
}
