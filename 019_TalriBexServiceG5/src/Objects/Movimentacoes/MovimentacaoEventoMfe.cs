/*
 * Keeps sale and cancellation session numbers and a document number, the last as a long so it can
 * exceed the int range.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEventoMfe
	{
		public virtual int Id { get; set; }
		public virtual int NumeroSessaoVenda { get; set; }
		public virtual int NumeroSessaoCancelamento { get; set; }
		public virtual long NumeroDocumento { get; set; }
	}
}
