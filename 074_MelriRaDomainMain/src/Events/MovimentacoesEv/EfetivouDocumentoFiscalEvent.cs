/*
 * Event typed on IMovimentacaoEfetivacao that exposes two separate read-only virtual properties,
 * one for a NotaFiscal and one for a CupomFiscal, alongside the base entity.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouDocumentoFiscalEvent : EntityEvent<IMovimentacaoEfetivacao>
    {
        private readonly NotaFiscal _notaFiscal;

        private readonly CupomFiscal _cupomFiscal;

        public virtual NotaFiscal NotaFiscal
        {
            get { return _notaFiscal; }
        }

        public virtual CupomFiscal CupomFiscal
        {
            get { return _cupomFiscal; }
        }

        /// <summary>
        /// Only constructor; no entity or document is passed in.
        /// </summary>
        public EfetivouDocumentoFiscalEvent() : base()
        {
        }
    }
}
