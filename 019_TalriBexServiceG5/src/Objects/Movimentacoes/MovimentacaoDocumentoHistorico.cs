/*
 * Keeps one person document, with its Types.Documento kind and its number as text, inside a person
 * history snapshot found by MovimentacaoPessoaHistoricoId.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDocumentoHistorico
	{
		public int Id { get; set; }
		public Types.Documento Tipo { get; set; }
		public string Numero { get; set; }

		public int MovimentacaoPessoaHistoricoId { get; set; }
	}
}
