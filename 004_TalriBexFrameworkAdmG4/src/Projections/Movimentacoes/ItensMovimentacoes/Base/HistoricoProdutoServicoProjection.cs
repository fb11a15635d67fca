/*
 * Sets the product or service history on an item conversion. It mixes fields from the item's
 * Historico with the unit and internal code from the item itself.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Enums;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class HistoricoProdutoServicoProjection
    {
        public static void ProjetarHistoricoProdutoServico(this Item itemConversao, MovimentacaoItem movimentacaoItem)
        {
            var historico = movimentacaoItem.Historico;

            // CodigoUnidadeMedida and CodigoInterno come from the movement item, not the history.
            // The last argument is always zero.
            itemConversao.SetarProdutoServicoHistorico(historico.TipoProdutoOuServico.GetNameEnum(),
                                                       historico.CodigoProdutoServico,
                                                       movimentacaoItem.CodigoUnidadeMedida,
                                                       movimentacaoItem.CodigoInterno,
                                                       historico.CodigoBarra,
                                                       historico.Descricao,
                                                       0.0M);
        }
    }
}
