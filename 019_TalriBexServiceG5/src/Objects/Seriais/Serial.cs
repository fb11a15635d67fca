/*
 * One serial code owned by the ProdutoEmpresa that ProdutoEmpresaId points to.
 */
using TalriBex.ServiceG5.Objects.Seriais;

namespace TalriBex.ServiceG5.Objects.Seriais
{
    public class Serial
    {
        public int Id { get; set; }

        public string Codigo { get; set; }

        public int ProdutoEmpresaId { get; set; }
    }
}
