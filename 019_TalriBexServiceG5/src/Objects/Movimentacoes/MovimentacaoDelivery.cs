/*
 * Ties a delivery to a Movimentacao with its priority, courier id, delivery charge and a separate
 * situation object.
 */
using System;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoDelivery
	{
		public virtual int Id { get; set; }
		public virtual PrioridadeDelivery Prioridade { get; set; }
		public virtual Movimentacao Movimentacao { get; set; }
		public virtual int EntregadorId { get; set; }
		public virtual decimal ValorEntrega { get; set; }
		public virtual MovimentacaoDeliverySituacao SituacaoDelivery { get; set; }
	}

	public class MovimentacaoDeliverySituacao
	{
		public virtual int Id { get; set; }
		public virtual SituacaoPedidoDelivery Situacao { get; set; }
		/// <summary>
		/// Both timestamps are not nullable, so an order that has not left or finished yet carries
		/// DateTime.MinValue instead of null.
		/// </summary>
		public virtual DateTime DataHoraSaiuParaEntrega { get; set; }
		public virtual DateTime DataHoraConcluiuEntrega { get; set; }
	}
}
