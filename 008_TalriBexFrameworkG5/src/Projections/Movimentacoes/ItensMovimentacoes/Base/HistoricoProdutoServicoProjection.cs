/*
 * Copies a movement item's history data into an Item through SetarProdutoServicoHistorico, passing
 * the item type as the text that GetDescriptionEnum returns.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class HistoricoProdutoServicoProjection
    {
        public static void ProjetarHistoricoProdutoServico(this Item itemConversao, MovimentacaoItem movimentacaoItem)
        {
            // MovimentacaoItemHistorico is dereferenced without a check, so it must be non-null or
            // a NullReferenceException is thrown.
            var historico = movimentacaoItem.MovimentacaoItemHistorico;
            itemConversao.SetarProdutoServicoHistorico(movimentacaoItem.TipoItemMovimentacao.GetDescriptionEnum(),
                historico.IdProdutoEServico, movimentacaoItem.UnidadeMedidaId, movimentacaoItem.Codigo, historico.CodigoBarra,
                historico.Descricao, historico.PercentualComissao);
        }
    }
}
