/*
 * Records one settlement step of a payable or receivable: amount, time, discount or surcharge,
 * interest, fine, account, user, whether it was settled on the ECF, the adjustment kind, and the
 * payment kind used as object and id.
 */
using System;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.PagamentosERecebimentos
{
	public class HistoricoPagarReceber
	{
		public int Id { get; set; }
		public bool Ativo { get; set; }
		public decimal Valor { get; set; }
		public DateTime DataHora { get; set; }
		public decimal DescontoAcrescimo { get; set; }
		public decimal Juro { get; set; }
		public decimal Multa { get; set; }
		public int ContaId { get; set; }
		public int UsuarioId { get; set; }
		public bool QuitadoNoEcf { get; set; }
		public OperacaoReajuste TipoReajuste { get; set; }

		public Objects.EspeciesPagamento.EspeciePagamento EspeciePagamento { get; set; }
		public int EspeciePagamentoId { get; set; }
	}
}
