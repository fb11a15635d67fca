/*
 * Selection setting built on Selecao for a purchase-order e-mail template, storing a reference and
 * its description; the parameterless constructor passes null for both.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ModeloEmailPedidoCompra : Selecao
    {
        public ModeloEmailPedidoCompra(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de e-mail para pedido de compra")
        {

        }
        public ModeloEmailPedidoCompra()
            : base(default(string), default(string), "Modelo de e-mail para pedido de compra")
        {
            // The two-argument constructor does not assign Entrada.
            Entrada = this;
        }
    }
}
