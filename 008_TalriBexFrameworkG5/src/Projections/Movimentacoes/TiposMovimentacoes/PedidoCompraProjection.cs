/*
 * Builds a PedidoCompraConversao by running the base and auxiliary document projections, then the
 * forecast auxiliary document projection. It finally records the movement's FormaPagamentoId
 * through SetarPedidoCompra.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using static TalriBex.FrameworkG5.Projections.Movimentacoes.Base.DocumentoAuxiliarPrevisaoProjection;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class PedidoCompraProjection
    {
        public static PedidoCompraConversao CriarPedidoCompra(this Movimentacao movimentacao)
        {
            var pedidoCompraConversao = new PedidoCompraConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(pedidoCompraConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(pedidoCompraConversao, movimentacao);
            // Called unqualified through the using static import of
            // DocumentoAuxiliarPrevisaoProjection, and it runs after the plain auxiliary
            // projection has filled the same object.
            ProjetarDocumentoAuxiliarPrevisao(pedidoCompraConversao, movimentacao);
            pedidoCompraConversao.SetarPedidoCompra(movimentacao.FormaPagamentoId);

            return pedidoCompraConversao;
        }
    }
}
