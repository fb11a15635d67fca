namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The market form of an order (for stores that are not restaurants). It carries the order's
    /// fields; <see cref="VirtualBagMapper"/> turns it into the order the rest of the system reads.
    /// </summary>
    public class VirtualBag : Order
    {
    }
}
