/*
 * Slim item type with Id and Codigo; ProdutoEServico.TipoItem binds to this class.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class TipoItem
    {
        public int Id { get; set; }

        public int Codigo { get; set; }
    }
}
