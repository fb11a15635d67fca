/*
 * Records one payment kind used in a movement: the EspeciePagamento as object and id, the amount
 * due and the amount received, the payment form type, and optional contra-vale, cheque and card
 * detail. It points back to its movement by MovimentacaoId.
 */
using System.Collections.Generic;

using TalriBex.ServiceG5.Objects.Cartoes;
using TalriBex.ServiceG5.Objects.Cheques;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoEspeciePagamento
	{
		public int Id { get; set; }
		public EspeciePagamento EspeciePagamento { get; set; }
		public int EspeciePagamentoId { get; set; }
		public decimal Valor { get; set; }
		/// <summary>
		/// Kept apart from Valor; nothing here derives change or a shortfall from the two.
		/// </summary>
		public decimal ValorRecebido { get; set; }
		public TipoFormaPagamento TipoFormaPagamento { get; set; }

		public IList<ContraVale> ContraVales { get; set; }
		public IList<Cheque> Cheques { get; set; }
		public Cartao Cartao { get; set; }
		public int CartaoId { get; set; }
		public int PessoaId { get; set;}
		public int MovimentacaoId { get; set; }
	}
}
