/*
 * An extension that copies a MovimentacaoItem's Historico onto an Item through
 * SetarProdutoServicoHistorico. The type name, IdProdutoServico, CodigoBarra and Descricao come
 * from Historico. IdUnidadeMedida and CodigoInterno come from the item itself. The last argument
 * is 0.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class HistoricoProdutoServicoProjection
    {
        public static void ProjetarHistoricoProdutoServico(this Item itemConversao, MovimentacaoItem movimentacaoItem)
        {
            var itemHistorico = movimentacaoItem.Historico;

            itemConversao.SetarProdutoServicoHistorico(
                tipo: itemHistorico.TipoProdutoOuServico.GetNameEnum(),
                idProdutoServico: itemHistorico.IdProdutoServico, idUnidadeMedida: movimentacaoItem.IdUnidadeMedida,
                codigoInterno: movimentacaoItem.CodigoInterno, codigoBarra: itemHistorico.CodigoBarra,
                descricao: itemHistorico.Descricao, 0);
        }
    }
}
