/*
 * Production-order item that exposes its ProdutoEmpresa and receives its OrdemProducao through
 * ComOrdemProducao.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using CadastrosAgg.ProdutosServicos.Produtos;
    
    public interface IItemOrdemProducao
    {
        void ComOrdemProducao(OrdemProducao ordemProducao);

        ProdutoEmpresa ProdutoEmpresa { get; }
    }
}
