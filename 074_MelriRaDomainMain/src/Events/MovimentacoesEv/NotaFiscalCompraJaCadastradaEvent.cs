/*
 * Event type for a NotaFiscalCompra entity, with one constructor handing the entity to the
 * EntityEvent base and a parameterless one for empty construction.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class NotaFiscalCompraJaCadastradaEvent : EntityEvent<NotaFiscalCompra>
    {
        public NotaFiscalCompraJaCadastradaEvent(NotaFiscalCompra entity)
            : base(entity)
        {
        }

        public NotaFiscalCompraJaCadastradaEvent() : base()
        {
        }
    }
}
