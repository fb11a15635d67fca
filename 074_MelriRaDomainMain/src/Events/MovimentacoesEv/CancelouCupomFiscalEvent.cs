/*
 * Marks the cancellation of a CupomFiscal as an entity event; it has only a parameterless
 * constructor, so no entity is passed when it is created.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouCupomFiscalEvent : EntityEvent<CupomFiscal>
    {
        public virtual CupomFiscal CupomFiscal { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouCupomFiscalEvent()
        {}
    }
}
