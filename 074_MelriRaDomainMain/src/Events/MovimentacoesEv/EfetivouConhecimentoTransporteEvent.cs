/*
 * Event typed on IMovimentacaoPagamentoRecebimento that also exposes a
 * ConhecimentoTransporteEletronico through the read-only virtual Cte property, so the base entity
 * type and the Cte type differ.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouConhecimentoTransporteEvent : EntityEvent<IMovimentacaoPagamentoRecebimento>
    {
        private readonly ConhecimentoTransporteEletronico _cte;

        public virtual ConhecimentoTransporteEletronico Cte
        {
            get { return _cte; }
        }

        /// <summary>
        /// Only constructor; it passes no entity to the base.
        /// </summary>
        public EfetivouConhecimentoTransporteEvent() : base()
        {
        }
    }
}
