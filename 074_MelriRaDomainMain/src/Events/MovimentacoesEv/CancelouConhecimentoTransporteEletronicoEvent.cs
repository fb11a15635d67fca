/*
 * Entity event for a cancelled ConhecimentoTransporteEletronico; the entity is passed to the
 * EntityEvent base, and the parameterless constructor creates an instance without one.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;


namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouConhecimentoTransporteEletronicoEvent : EntityEvent<ConhecimentoTransporteEletronico>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouConhecimentoTransporteEletronicoEvent(ConhecimentoTransporteEletronico entity) : base(entity) {}
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouConhecimentoTransporteEletronicoEvent() {}
    }
}
