using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class PedidoCompraProjection
    {
        public static PedidoCompraConversao CriarPedidoCompra(this Movimentacao movimentacao)
        {
            var pedidoCompraConversao = new PedidoCompraConversao();
            pedidoCompraConversao.ProjetarMovimentacao(movimentacao);
            pedidoCompraConversao.ProjetarDocumentoAuxiliar(movimentacao);
            // As in CriarDav, the forecast step follows the auxiliary-document one.
            pedidoCompraConversao.ProjetarDocumentoAuxiliarPrevisao(movimentacao);
            return pedidoCompraConversao;
        }
    }
}
