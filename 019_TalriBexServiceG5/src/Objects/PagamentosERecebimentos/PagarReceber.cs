/*
 * Holds one payable or receivable entry: number and order, texts, dates, amount and due date, type
 * and situation, party and accounting ids, a settlement history link, interest, fine, boleto, a
 * reversal flag, a new installment due date, change, and the movement it came from.
 */
using System;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.PagamentosERecebimentos
{
	public class PagarReceber
	{
		public int Id { get; set; }
		public bool Ativo { get; set; }
		public int Numero { get; set; }
		public int Ordem { get; set; }
		public string Historico { get; set; }
		public string Descricao { get; set; }
		public DateTime DataInclusao { get; set; }
		public DateTime DataHora { get; set; }
		public decimal Valor { get; set; }
		public DateTime Vencimento { get; set; }
		public TipoPagarReceber Tipo { get; set; }

		public Objects.EspeciesPagamento.EspeciePagamento EspeciePagamento { get; set; }
		public int EspeciePagamentoId { get; set; }

		public SituacaoPagarReceber Situacao { get; set; }
		public int PessoaId { get; set; }
		public int ColaboradorId { get; set; }

		public int ContaId { get; set; }

		public int CentroCustoId { get; set; }

		public int PlanoContaId { get; set; }

		public HistoricoPagarReceber HistoricoPagarReceber { get; set; }
		public int HistoricoPagarReceberId { get; set; }

		public decimal Juros { get; set; }
		public decimal Multa { get; set; }
		public Objects.Boletos.Boleto Boleto { get; set; }
		public int BoletoId { get; set; }

		public bool Estornado { get; set; }

		/// <summary>
		/// Not nullable, so when no new installment exists this holds DateTime.MinValue.
		/// </summary>
		public DateTime VencimentoNovaParcela { get; set; }
		public decimal Troco { get; set; }

		public bool OriginariaDoPdv { get; set; }

		/// <summary>
		/// Back-reference as an id only; it is 0 when never assigned.
		/// </summary>
		public int MovimentacaoId { get; set; }
	}
}
