/*
 * Entity event for a cancelled fiscal document, typed on IMovimentacaoEfetivacao so any type
 * implementing that interface can be passed; the entity goes to the EntityEvent base constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouDocumentoFiscalEvent : EntityEvent<IMovimentacaoEfetivacao>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouDocumentoFiscalEvent(IMovimentacaoEfetivacao entity) : base(entity) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouDocumentoFiscalEvent() { }
    }
}
