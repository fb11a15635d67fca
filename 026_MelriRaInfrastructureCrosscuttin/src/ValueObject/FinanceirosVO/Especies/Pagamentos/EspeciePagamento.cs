using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos
{
    /// <summary>
    /// A payment kind (cash, card, instalments, cheque, bank slip, transfer, ...): its code, its
    /// text, how the money is received and whether a bank slip may be issued by hand. Movements and
    /// instalments store it; the kinds that carry transaction data (card, cheque, digital wallet,
    /// gift voucher) derive from it.
    /// </summary>
    public class EspeciePagamento : CodigoDescricao
    {
        protected EspeciePagamento()
        {
        }

        public EspeciePagamento(EspecieRecebimento especieRecebimento, int codigo, string descricao, bool podeGerarBoletoManual) : base(codigo, descricao)
        {
            EspecieRecebimento = especieRecebimento;
            PodeGerarBoletoManual = podeGerarBoletoManual;
        }

        /// <summary>
        /// How the money of this kind is received, which the shift and cash reports group by.
        /// </summary>
        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }

        /// <summary>
        /// Whether an instalment of this kind may have its bank slip issued by hand.
        /// </summary>
        public virtual bool PodeGerarBoletoManual { get; protected set; }

        /// <summary>
        /// The codes of the kinds the payment items name.
        /// </summary>
        public static class Enum
        {
            public const int Vale = 5;
            public const int Ted = 14;
        }
    }
}
