/*
 * Pairs a Cfop, given both as an object and as CfopId, with a total amount, and points back to its
 * parent fiscal document only by MovimentacaoDocumentoFiscalId.
 */
using TalriBex.ServiceG5.Objects.Cfops;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoCfop
	{
		public int Id { get; set; }
		public int CfopId { get; set; }
		public Cfop Cfop { get; set; }
		public decimal Total { get; set; }
		public int MovimentacaoDocumentoFiscalId { get; set; }
	}
}
