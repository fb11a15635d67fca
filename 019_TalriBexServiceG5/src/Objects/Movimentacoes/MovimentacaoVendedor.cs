/*
 * Holds the PessoaId recorded as a movimentação's Vendedor.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoVendedor
    {
        public int Id { get; set; }
        public int PessoaId { get; set; }
    }
}
