using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// A category a product is shown in, at a position.
    /// </summary>
    public class RelatedCategory
    {
        public string Id { get; set; }

        public int Index { get; set; }

        public Category Category { get; set; }
    }
}
