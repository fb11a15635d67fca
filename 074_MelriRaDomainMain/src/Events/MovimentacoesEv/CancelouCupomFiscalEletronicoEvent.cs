/*
 * Entity event for a cancelled CupomFiscalEletronico; the entity is forwarded to the EntityEvent
 * base constructor, while the parameterless constructor builds the event without any entity.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouCupomFiscalEletronicoEvent : EntityEvent<CupomFiscalEletronico>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouCupomFiscalEletronicoEvent(CupomFiscalEletronico entity) : base(entity)
        {}
 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouCupomFiscalEletronicoEvent()
        {}
    }
}
