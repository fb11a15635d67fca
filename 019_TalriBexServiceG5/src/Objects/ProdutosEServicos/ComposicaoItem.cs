/*
 * One component line: the component product's id, its decimal quantity and the ComposicaoId of the
 * composition that owns it.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class ComposicaoItem
    {
        public int Id { get; set; }

        public int ProdutoComponenteId { get; set; }

        public decimal Quantidade { get; set; }

        public int ComposicaoId { get; set; }
    }
}
