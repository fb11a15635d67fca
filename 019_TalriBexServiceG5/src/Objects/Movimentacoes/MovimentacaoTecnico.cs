/*
 * Holds the PessoaId recorded as a movimentação's Tecnico.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoTecnico
    {
        public int Id { get; set; }
        public int PessoaId { get; set; }
    }
}
