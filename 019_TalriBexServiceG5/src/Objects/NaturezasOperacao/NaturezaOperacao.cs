/*
 * Describes an operation nature by its utilization kind and its note type.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.NaturezasOperacao
{
	public class NaturezaOperacao
	{
		public int Id { get; set; }
		public UtilizacaoNaturezaOperacao Utilizacao { get; set; }
		public TipoDaNotaFiscal TipoDaNota { get; set; }
	}
}
