/*
 * The "A Prazo" payment indicator, code 1, which maps through FormaPagamentoEscrituracaoFiscal to
 * IndicadorFormaPagamentoEnum.APrazo.
 */
using IndicadorFormaPagamentoEnum = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class APrazo : IndicadorFormaPagamento
    {
        public APrazo() : base(1, "A Prazo")
        { }

        public override IndicadorFormaPagamentoEnum FormaPagamentoEscrituracaoFiscal
        {
            get { return IndicadorFormaPagamentoEnum.APrazo; }
        }
    }
}
