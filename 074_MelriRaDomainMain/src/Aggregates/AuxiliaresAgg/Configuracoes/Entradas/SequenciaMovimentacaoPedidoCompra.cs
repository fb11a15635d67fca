/*
 * Movement-sequence selection for purchase orders, built on SelecaoSequenciaMovimentacao.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas 
{
    public class SequenciaMovimentacaoPedidoCompra : SelecaoSequenciaMovimentacao
    {
        /// <summary>
        /// Passes reference and its description through, and fixes the third base argument to a
        /// constant description text.
        /// </summary>
        public SequenciaMovimentacaoPedidoCompra(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Sequência de numeração para pedido de compra")
        {
        }

        /// <summary>
        /// Parameterless form leaves setup to the base's own parameterless constructor.
        /// </summary>
        public SequenciaMovimentacaoPedidoCompra()
        {
        }
    }
}
