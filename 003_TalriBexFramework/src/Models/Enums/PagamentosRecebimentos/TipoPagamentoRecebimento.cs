/*
 * Pagar is 0 and Receber 1, opposite to TipoMovimentoConta, so casting between them swaps meaning.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoPagamentoRecebimento
    {
        Pagar = 0,
        Receber = 1,
        Pagamento = Pagar,
        Recebimento = Receber,
        DFePagar = Pagar,
        DFeReceber = Receber,
    }
}
