using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// Ordering restrictions of a category: the categories to be shown before and after it.
    /// </summary>
    public class Restrictions
    {
        public List<string> previousCategoryIds { get; set; }

        public List<string> nextCategoryIds { get; set; }
    }
}
