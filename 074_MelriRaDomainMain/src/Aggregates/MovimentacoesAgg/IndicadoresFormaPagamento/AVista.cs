/*
 * Cash payment option with code 0, which also maps itself to the fiscal-bookkeeping enum value of
 * the same name.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class AVista : IndicadorFormaPagamento
    {
        public AVista() : base(0, "À Vista")
        { }

        /// <summary>
        /// Fully qualified because the enum and this domain type hierarchy share the name
        /// IndicadorFormaPagamento.
        /// </summary>
        public override Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento FormaPagamentoEscrituracaoFiscal => Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento.AVista;
    }
}
