/*
 * Event typed on the IMovimentacaoEfetivacao interface, so any implementing type can be wrapped;
 * the entity constructor forwards it to EntityEvent, the other takes nothing.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class InutilizouDocumentoFiscalEletronicoEvent : EntityEvent<IMovimentacaoEfetivacao>
    {
        public InutilizouDocumentoFiscalEletronicoEvent(IMovimentacaoEfetivacao entity)
            : base(entity)
        {            
        }

        public InutilizouDocumentoFiscalEletronicoEvent() : base()
        {
        }
    }
}
