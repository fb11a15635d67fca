/*
 * Catch-all payment option with code 2, which maps to the crosscutting enum's Outros value for
 * fiscal bookkeeping.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class Outros : IndicadorFormaPagamento
    {
        public Outros() : base(2, "Outros")
        { }

        /// <summary>
        /// Qualified name needed because this domain hierarchy and the enum are both called
        /// IndicadorFormaPagamento.
        /// </summary>
        public override Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento FormaPagamentoEscrituracaoFiscal => Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento.Outros;
    }
}
