/*
 * Entity event for a cancelled Devolucao; the Devolucao is forwarded to the EntityEvent base
 * constructor, and a parameterless constructor is also available.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouRegistroDevolucaoEvent : EntityEvent<Devolucao>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouRegistroDevolucaoEvent(Devolucao entity) : base(entity) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouRegistroDevolucaoEvent() { }
    }
}
