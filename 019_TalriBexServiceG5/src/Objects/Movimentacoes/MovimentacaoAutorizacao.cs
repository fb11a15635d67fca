/*
 * Records one authorization event: when it happened, its HistoricoAutorizacao kind, and the id of
 * the user it belongs to.
 */
using System;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoAutorizacao
	{
		public int Id { get; set; }
		public DateTime DataHora { get; set; }
		public HistoricoAutorizacao Tipo { get; set; }

		public int IdUsuario { get; set; }
	}
}
