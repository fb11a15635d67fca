using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ListSkuAssociations
{
    /// <summary>
    /// Associates SKUs to a catalog entity (type, such as CATEGORY, and its id).
    /// </summary>
    public class CreateListSkuAssociations
    {
        public string type { get; set; }

        public string id { get; set; }

        public List<ListSkuAssociationsSku> skus { get; set; }
    }
}
