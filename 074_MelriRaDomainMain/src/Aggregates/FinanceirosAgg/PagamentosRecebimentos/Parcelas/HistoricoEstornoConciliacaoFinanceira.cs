/*
 * Represents the reversal of a financial reconciliation as a history entry. It stores the receipt
 * timestamp and protocol number, and ToHistorico renders both into one line of text.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.TipoHistorico;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using MongoDB.Bson;
    using Servicos.Abstractions;
    using System;
    using VO;

    public class HistoricoEstornoConciliacaoFinanceira : Historico
    {
        public HistoricoEstornoConciliacaoFinanceira()
        {
            this.BuildMapping(this);
        }

        public virtual DateTime DataHoraRecibo { get; protected set; }

        public virtual string NumeroProtocolo { get; protected set; }

        private readonly Situacao _situacao;

        public override Situacao Situacao
        {
            get { return this._situacao; }
        }

        public override string ToHistorico
        {
            get
            {
                // {0:g} prints the receipt time as the current culture's short date and short
                // time. A null protocol number formats as empty text.
                return string.Format("Estorno de Conciliação financeira - {0:g} - Protocolo: {1}.", this.DataHoraRecibo, this.NumeroProtocolo); 
            }
        }
    }
}
