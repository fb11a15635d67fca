/*
 * Stores one e-mail address inside a person history snapshot found by
 * MovimentacaoPessoaHistoricoId.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEmailHistorico
	{
		public int Id { get; set; }
		public string Endereco { get; set; }

		public int MovimentacaoPessoaHistoricoId { get; set; }
	}
}
