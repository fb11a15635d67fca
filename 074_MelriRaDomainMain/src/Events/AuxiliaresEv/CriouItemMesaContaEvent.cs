/*
 * Domain event raised with an ItemMesaConta entity, which it passes unchanged to the EntityEvent
 * base that holds it.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;

namespace MelriRa.Domain.Main.Events.AuxiliaresEv
{
    public class CriouItemMesaContaEvent : EntityEvent<ItemMesaConta>
    {
        public CriouItemMesaContaEvent(ItemMesaConta entity) : base(entity) { }
        public CriouItemMesaContaEvent() { }
    }
}
