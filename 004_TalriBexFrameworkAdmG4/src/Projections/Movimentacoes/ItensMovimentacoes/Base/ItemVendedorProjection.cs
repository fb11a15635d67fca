/*
 * Sets the salesperson on a product output item, sending code 0 and a null name when no
 * salesperson is given.
 */
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{

    public static class ItemVendedorProjection
    {
        public static void ProjetarVendedor(this ItemDocumentoSaidaProduto itemDocumentoSaidaProduto, PessoaHistorico vendedor)
        {
            itemDocumentoSaidaProduto.SetarVendedor(vendedor?.CodigoPessoa ?? 0,
                                                    vendedor?.Nome);
        }
    }
}
