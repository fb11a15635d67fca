/*
 * Sets the seller on a product output item from a movement person. A null person gives Id 0 and a
 * null name.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemVendedorProjection
    {
        public static void ProjetarVendedor(this ItemDocumentoSaidaProduto itemDocumentoSaidaProduto, MovimentacaoItemPessoa itemPessoa)
        {
            itemDocumentoSaidaProduto.SetarVendedor(itemPessoa?.IdPessoa ?? 0, itemPessoa?.Nome);
        }
    }
}
