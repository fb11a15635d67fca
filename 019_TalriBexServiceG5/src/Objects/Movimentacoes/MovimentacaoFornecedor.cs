/*
 * Links the supplier side of a movement to a person through PessoaId alone.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoFornecedor
	{
		public int Id { get; set; }
		public int PessoaId { get; set; }
	}
}
