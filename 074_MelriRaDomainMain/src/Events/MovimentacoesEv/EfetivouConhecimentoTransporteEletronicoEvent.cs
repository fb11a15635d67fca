/*
 * Event type for a ConhecimentoTransporteEletronico entity, with one constructor that hands the
 * entity to the EntityEvent base and a parameterless one for building it without an entity.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouConhecimentoTransporteEletronicoEvent
        : EntityEvent<ConhecimentoTransporteEletronico>
    {
        public EfetivouConhecimentoTransporteEletronicoEvent(ConhecimentoTransporteEletronico entity)
            : base(entity)
        {
        }

        public EfetivouConhecimentoTransporteEletronicoEvent()
            : base()
        {
        }
    }
}
