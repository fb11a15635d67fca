/*
 * Calls SetarEstoqueNormal on a product item with the MovimentacaoItem Quantidade, two zero
 * decimals, the movement time given by the caller and the cancellation flag, in that order.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class EstoqueProjection
    {
        public static void CriarEstoque(this ItemDocumentoProduto itemDocumentoAuxiliarProduto,
            MovimentacaoItem item, DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade, decimal.Zero,
                decimal.Zero, dataHoraMovimentacao, movimentacaoCancelada);
        }
    }
}
