/*
 * Sets a product exit item's seller from a PessoaHistorico; a null seller sends id 0 and a null
 * name instead of throwing.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemVendedorProjection
    {
        public static void ProjetarVendedor(this ItemDocumentoSaidaProduto itemDocumentoSaidaProduto, PessoaHistorico vendedor)
        {
            itemDocumentoSaidaProduto.SetarVendedor(vendedor?.IdPessoa ?? 0, vendedor?.Nome);
        }
    }
}
