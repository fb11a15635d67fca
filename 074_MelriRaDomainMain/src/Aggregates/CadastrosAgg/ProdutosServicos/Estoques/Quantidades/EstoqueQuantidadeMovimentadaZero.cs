/*
 * Builds a movement record with no quantities, either bare or tied to a product's stock reference.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MongoDB.Bson;
    public class EstoqueQuantidadeMovimentadaZero : EstoqueQuantidadeMovimentada
    {
        public EstoqueQuantidadeMovimentadaZero() : base()
        {
        }

        public EstoqueQuantidadeMovimentadaZero(ProdutoEmpresaPersistencia produtoEmpresaPersistencia) : base()
        {
            // Takes the stock reference from the given ProdutoEmpresaPersistencia, so a null
            // argument throws NullReferenceException before the object is usable.
            this.EstoqueReferencia = produtoEmpresaPersistencia.EstoqueReferencia;
        }
    }
}
