/*
 * Cheque payment, registered under ECF payment-species code 4 with the given amount.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoCheque : Pagamento
    {
        public PagamentoCheque(decimal valor) : base(4, valor)
        {
        }
    }
}
