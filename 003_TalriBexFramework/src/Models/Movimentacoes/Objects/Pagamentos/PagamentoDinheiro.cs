/*
 * Cash payment, registered under ECF payment-species code 1 with the given amount.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoDinheiro : Pagamento
    {
        public PagamentoDinheiro(decimal valor) : base(1, valor)
        {
        }
    }
}
