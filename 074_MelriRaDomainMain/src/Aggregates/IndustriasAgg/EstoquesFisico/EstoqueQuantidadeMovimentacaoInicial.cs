/*
 * Marks an initial internal movement quantity, which differs from the base quantity type only in
 * its fixed text description.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public class EstoqueQuantidadeMovimentacaoInicial : EstoqueQuantidade
    {
        public override string ToString()
        {
            return "Movimentação interna inicial";
        }

        public EstoqueQuantidadeMovimentacaoInicial()
        {
        }
    }
}
