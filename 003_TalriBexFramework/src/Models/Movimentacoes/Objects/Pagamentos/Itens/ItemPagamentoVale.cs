/*
 * Voucher payment entry that stores the paid amount next to the face value, both unrounded.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens
{
    public class ItemPagamentoVale : ItemPagamento
    {
        public ItemPagamentoVale(int codigo, string descricao, decimal valor, decimal valorPago) : base(codigo, descricao, valor)
        {
            ValorPago = valorPago;
        }

        public decimal ValorPago { get; private set; }
    }
}
