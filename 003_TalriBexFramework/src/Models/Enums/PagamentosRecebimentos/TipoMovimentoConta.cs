/*
 * Account movement kinds; Receber is 0 here, the reverse of TipoPagamentoRecebimento.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoMovimentoConta
    {
        Receber = 0,
        Pagar = 1,
        LancamentoManual = 2,
        Pagamento = Pagar,
        Recebimento = Receber,
    }
}
