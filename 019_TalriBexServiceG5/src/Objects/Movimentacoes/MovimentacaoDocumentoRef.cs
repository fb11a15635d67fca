/*
 * Refers to another movement only through MovimentacaoId, with no object reference.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDocumentoRef
	{
		public int Id { get; set; }
		public int MovimentacaoId { get; set; }
	}
}
