/*
 * Marker event with no data. It neither derives from EntityEvent nor implements IDomainEvent.
 */
namespace MelriRa.Domain.Main.Events.DashboardEv
{
    public class AtualizouTokenDashboardEvent
    {
        public AtualizouTokenDashboardEvent() { }
    }
}
