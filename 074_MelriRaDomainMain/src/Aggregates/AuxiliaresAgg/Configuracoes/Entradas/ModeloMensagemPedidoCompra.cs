/*
 * Selection setting built on Selecao for a purchase-order message template, with a reference and a
 * description; the parameterless constructor passes null for both and assigns Entrada.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ModeloMensagemPedidoCompra : Selecao
    {
        public ModeloMensagemPedidoCompra(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para pedido de compra")
        {

        }
        public ModeloMensagemPedidoCompra()
            : base(default(string), default(string), "Modelo de mensagem para pedido de compra")
        {
            // Entrada refers back to this same instance.
            Entrada = this;
        }
    }
}
