using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// An option group linked to a product, at a position.
    /// </summary>
    public class RelatedOptionGroup
    {
        public string Id { get; set; }

        public int Index { get; set; }

        public OptionGroup OptionGroup { get; set; }
    }
}
