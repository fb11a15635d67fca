/*
 * Links a component quantity to a company-level product and derives from it how many units the
 * stock can build, plus the component's cost and sale value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ComponenteEmpresa
    {
        public ComponenteEmpresa(decimal quantidade, ProdutoEmpresa produtoEmpresa)
        {
            Quantidade = quantidade;
            ProdutoEmpresa = produtoEmpresa;
        }

        public ComponenteEmpresa() { }

        public virtual decimal Quantidade { get; protected set; }

        public virtual ProdutoEmpresa ProdutoEmpresa { get; protected set; }

        public virtual decimal QuantidadeDisponivelParaMontar
        {
            // Stock 10 with quantity 4 gives 2.5, with no rounding; a zero Quantidade throws
            // DivideByZeroException.
            get { return ProdutoEmpresa.Estoque.Quantidade / Quantidade; }
        }

        public virtual decimal ValorCustoComponente
        {
            get { return Quantidade * ProdutoEmpresa.ValorCusto; }
        }

        public virtual decimal ValorVendaComponente
        {
            get { return Quantidade * ProdutoEmpresa.Preco.PrecoVendaVigente; }
        }
    }
}
