/*
 * Decides whether an item is a service or a product, and sets exactly one matching flag on a new
 * TipoProdutoEServico.
 */
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.FrameworkG5.Projections.ProdutosEServicosEmpresa.Validations
{
    public class ValidarTipoProdutoServico
    {
        public static TipoProdutoEServico TipoProdutoEServico(ProdutoEServico produtoEServico)
        {
            TipoProdutoEServico tipoItem = new TipoProdutoEServico();

            // Either test alone is enough: code 0 with ServicoId 5 counts as a service.
            if (produtoEServico.TipoItem.Codigo == 9 || produtoEServico.ServicoId > 0)
                tipoItem.SetarTipoServico(true);
            else
                tipoItem.SetarTipoProduto(true);

            return tipoItem;
        }
    }
}
