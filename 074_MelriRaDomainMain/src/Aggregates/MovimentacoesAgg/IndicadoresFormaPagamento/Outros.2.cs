/*
 * The "Outros" payment indicator, code 2, which maps through FormaPagamentoEscrituracaoFiscal to
 * IndicadorFormaPagamentoEnum.Outros.
 */
using IndicadorFormaPagamentoEnum = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class Outros : IndicadorFormaPagamento
    {
        public Outros() : base(2, "Outros")
        { }

        public override IndicadorFormaPagamentoEnum FormaPagamentoEscrituracaoFiscal
        {
            get { return IndicadorFormaPagamentoEnum.Outros; }
        }
    }
}
