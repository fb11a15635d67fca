/*
 * Holds the PessoaId recorded as a movimentação's Transportadora.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoTransportadora
    {
        public int Id { get; set; }
        public int PessoaId { get; set; }
    }
}
