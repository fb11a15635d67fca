/*
 * The "À Vista" payment indicator, code 0, which maps through FormaPagamentoEscrituracaoFiscal to
 * IndicadorFormaPagamentoEnum.AVista.
 */
using IndicadorFormaPagamentoEnum = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public class AVista : IndicadorFormaPagamento
    {
        public AVista() : base(0, "À Vista")
        { }

        public override IndicadorFormaPagamentoEnum FormaPagamentoEscrituracaoFiscal
        {
            get { return IndicadorFormaPagamentoEnum.AVista; }
        }
    }
}
