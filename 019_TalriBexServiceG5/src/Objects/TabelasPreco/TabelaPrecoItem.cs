/*
 * One fixed price for a ProdutoEServicoEmpresa within the table named by TabelaPrecoId.
 */
namespace TalriBex.ServiceG5.Objects.TabelasPreco
{
    public class TabelaPrecoItem
    {
        public int Id { get; set; }

        public decimal Preco { get; set; }

        public int ProdutoEServicoEmpresaId { get; set; }

        public int TabelaPrecoId { get; set; }
    }
}
