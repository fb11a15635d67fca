/*
 * One kit line: a decimal, so possibly fractional, Quantidade of ProdutoEServicoEmpresaId, tied
 * back by KitId.
 */
namespace TalriBex.ServiceG5.Objects.Kits
{
    public class KitItem
    {
        public int Id { get; set; }
        public decimal Quantidade { get; set; }
        public int ProdutoEServicoEmpresaId { get; set; }
        public int KitId { get; set; }
    }
}
