/*
 * Event type for a CupomFiscalEletronico, built either around a given entity passed to the
 * EntityEvent base or empty through the parameterless constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouCupomFiscalEletronicoEvent : EntityEvent<CupomFiscalEletronico>
    {
        public EfetivouCupomFiscalEletronicoEvent(CupomFiscalEletronico entity)
            : base(entity)
        {
        }

        public EfetivouCupomFiscalEletronicoEvent() : base()
        {
        }
    }
}
