/*
 * Purchase order conversion whose only extra data is a payment method, set by its id.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class PedidoCompraConversao : DocumentoAuxiliarPrevisaoConversao
    {
        /// <summary>
        /// Starts as a FormaPagamentoNull, so it is not null before SetarPedidoCompra runs.
        /// </summary>
        public FormaPagamento FormaPagamento { get; private set; } = new FormaPagamentoNull();

        public void SetarPedidoCompra(int idFormaPagamento)
        {
            // Builds a new FormaPagamento from the id each time, replacing the null default.
            SetarFormaPagamento(idFormaPagamento);
        }

        private void SetarFormaPagamento(int idFormaPagamento)
        {
            FormaPagamento = new FormaPagamento(idFormaPagamento);
        }
    }
}
