namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// A category to create: name, external code, status, template and availability.
    /// </summary>
    public class NewCategory
    {
        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public string template { get; set; }

        public Availability availability { get; set; }
    }
}
