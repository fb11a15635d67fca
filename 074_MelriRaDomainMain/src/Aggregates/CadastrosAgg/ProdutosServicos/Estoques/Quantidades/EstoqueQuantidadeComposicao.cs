/*
 * Adds a composition stock quantity whose Desmontar flips the sign of Quantidade on the same
 * instance and returns it.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeComposicao : EstoqueQuantidade
    {
        public virtual EstoqueQuantidadeComposicao Desmontar()
        {
            this.Quantidade = this.Quantidade * -1;
            return this;
        }
    }
}
