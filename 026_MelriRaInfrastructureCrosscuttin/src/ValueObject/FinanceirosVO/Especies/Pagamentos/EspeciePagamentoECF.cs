using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos
{
    /// <summary>
    /// A payment kind a fiscal printer (ECF) registers as a payment form of its own.
    /// </summary>
    public class EspeciePagamentoECF : EspeciePagamento
    {
        protected EspeciePagamentoECF()
        {
        }

        public EspeciePagamentoECF(EspecieRecebimento especieRecebimento, int codigo, string descricao, bool podeGerarBoletoManual)
            : base(especieRecebimento, codigo, descricao, podeGerarBoletoManual)
        {
        }
    }
}
