/*
 * Links a purchased quantity on an item line to a tank by TanqueId.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemLmcCompra
    {
        public int Id { get; set; }
        public decimal Quantidade { get; set; }
        public int TanqueId { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
