/*
 * Copies an item's product/service history into a conversion item. Type (as enum name), product
 * id, barcode and description come from the Historico object, while unit of measure and internal
 * code come from the movement item itself; the last argument is zero.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class HistoricoProdutoServicoProjection
    {
        public static void ProjetarHistoricoProdutoServico(this Item itemConversao, MovimentacaoItem movimentacaoItem)
        {
            var itemHistorico = movimentacaoItem.Historico;

            itemConversao.SetarProdutoServicoHistorico(
                itemHistorico.TipoProdutoOuServico.GetNameEnum(), 
                itemHistorico.IdProdutoServico, 
                movimentacaoItem.CodigoUnidadeMedida, 
                movimentacaoItem.CodigoInterno, 
                itemHistorico.CodigoBarra, 
                itemHistorico.Descricao,
                0);
        }
    }
}
