/*
 * Holds the price table id applied to an item line.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemTabelaPreco
    {
        public int Id { get; set; }
        public int IdTabelaPreco { get; set; }
    }
}
