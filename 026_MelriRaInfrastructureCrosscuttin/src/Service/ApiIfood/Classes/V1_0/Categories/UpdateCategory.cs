namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// The fields of a category to change: description, order and status (ACTIVE or INACTIVE).
    /// </summary>
    public class UpdateCategory
    {
        public string description { get; set; }

        public int order { get; set; }

        public string status { get; set; }
    }
}
