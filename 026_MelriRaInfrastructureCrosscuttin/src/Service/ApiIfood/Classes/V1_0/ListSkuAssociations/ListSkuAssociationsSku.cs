namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ListSkuAssociations
{
    /// <summary>
    /// One SKU of an association.
    /// </summary>
    public class ListSkuAssociationsSku
    {
        public string id { get; set; }
    }
}
