/*
 * Records the item's quantity as normal stock on an item document, together with the movement date
 * and the cancelled flag, and passes zero for the two other decimal values.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using System;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class EstoqueProjection
    {
        public static void CriarEstoque(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItem item, DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            itemDocumentoAuxiliarProduto.SetarEstoqueNormal(item.Quantidade, 0M, 0M, dataHoraMovimentacao, movimentacaoCancelada);
        }
    }
}
