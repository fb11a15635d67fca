/*
 * Holds a price table id and its Descricao for a movimentação.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoTabelaPreco
    {
        public int Id { get; set; }
        public int TabelaPrecoId { get; set; }
        public string Descricao { get; set; }
    }
}
