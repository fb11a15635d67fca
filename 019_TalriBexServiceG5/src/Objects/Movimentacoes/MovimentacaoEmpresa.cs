/*
 * Links to a person through PessoaId alone.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEmpresa
	{
		public int Id { get; set; }
		public int PessoaId { get; set; }
	}
}
