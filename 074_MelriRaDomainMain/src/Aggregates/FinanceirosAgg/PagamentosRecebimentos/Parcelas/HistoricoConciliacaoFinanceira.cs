/*
 * Records a financial reconciliation event as a Historico entry. It holds the receipt time,
 * protocol number and event sequence, and renders them as a one-line history text.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoConciliacaoFinanceira : Historico
    {
        private readonly Situacao _situacao;

        public virtual DateTime DataHoraRecibo { get; protected set; }
        public virtual string NumeroProtocolo { get; protected set; }
        public virtual int SequenciaEvento { get; protected set; }

        public override Situacao Situacao
        { get { return _situacao; } }

        public override string ToHistorico
        {
            get
            {
                // {0:g} prints the receipt time in the current culture's short date and short time
                // pattern; SequenciaEvento is not included in the text.
                return string.Format(
                    "Conciliação financeira - {0:g} - Protocolo: {1}.",
                    DataHoraRecibo,
                    NumeroProtocolo);
            }
        }

        public HistoricoConciliacaoFinanceira()
        {
        }
    }
}
