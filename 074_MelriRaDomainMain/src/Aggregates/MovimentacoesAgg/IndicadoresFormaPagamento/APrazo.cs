/*
 * Credit payment option with code 1, which also supplies the matching fiscal-bookkeeping enum
 * value through the inherited abstract property.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class APrazo : IndicadorFormaPagamento
    {
        public APrazo() : base(1, "A Prazo")
        { }

        /// <summary>
        /// The enum type shares this domain class's name, so it must be fully qualified here or the
        /// class would be resolved instead.
        /// </summary>
        public override Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento FormaPagamentoEscrituracaoFiscal => Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento.APrazo;
    }
}
