/*
 * Event type carrying a CupomFiscal: it derives from EntityEvent<CupomFiscal>, exposes a coupon
 * through a read-only virtual property, and has only a parameterless constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouUltimoCupomFiscalEvent : EntityEvent<CupomFiscal>
    {
        private readonly CupomFiscal _cupomFiscal;

        public virtual CupomFiscal CupomFiscal
        {
            get { return _cupomFiscal; }
        }

        public CancelouUltimoCupomFiscalEvent() : base()
        {
        }
    }
}
