namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base
{
    /// <summary>
    /// Whether a catalog, category, product or option group is offered to customers.
    /// </summary>
    public enum Status
    {
        AVAILABLE,
        UNAVAILABLE
    }
}
