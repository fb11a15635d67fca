/*
 * Holds one ECF movement date; DateTime is not nullable, so an unset date reads MinValue.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoInformacaoEcf
	{
		public int Id { get; set; }
		public DateTime DataMovimento { get; set; }
	}
}
