/*
 * Agreement payment, registered under ECF payment-species code 9 with the given amount.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoConvenio : Pagamento
    {
        public PagamentoConvenio(decimal valor) : base(9, valor)
        {
        }
    }
}
