/*
 * Two independent flags saying whether an item is a product, a service, or both. Both start false.
 */
namespace TalriBex.Framework.Models.Util.ProdutosServicos
{
    public class TipoProdutoEServico
    {
        public void SetarTipoProduto(bool produto) => Produto = produto;
        public void SetarTipoServico(bool servico) => Servico = servico;

        public bool Produto { get; private set; }

        public bool Servico { get; private set; }
    }
}
