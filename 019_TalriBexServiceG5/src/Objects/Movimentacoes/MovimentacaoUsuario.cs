/*
 * Holds the PessoaId recorded as a movimentação's Usuario.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoUsuario
    {
        public int Id { get; set; }
        public int PessoaId { get; set; }
    }
}
