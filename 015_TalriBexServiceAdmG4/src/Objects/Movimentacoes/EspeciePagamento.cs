/*
 * Sorts one sale payment line into a TipoEspeciePagamento and keeps its amount. The two
 * constructors read different sources. One matches keywords in a free-text description. The other
 * reads a numeric payment-type code and a card brand. Rede is filled only by the keyword path's
 * card branch, and TipoFormaPagamento only by the code path, so each stays at its default on the
 * other path.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class EspeciePagamento
	{
		public EspeciePagamento(Vendas_FormasPag formaPagamento)
		{
			Valor = formaPagamento.Valor.ToDecimal();
			// An empty or null description goes straight to Dinheiro, before any text
			// normalisation runs.
			if (formaPagamento.Descricao.IsNullOrEmpty())
			{
				TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
				return;
			}
			// The text is lowercased and stripped of accents and odd characters, so the keyword
			// checks below compare plain lowercase text.
			SetarPagamento(formaPagamento.Descricao.ToLower().RemoverAcentos()
					.RemoverCaracteresInvalidos()
				.RetirarCaracterEspecial(), formaPagamento.IdTefCredenciadora);
		}

		public EspeciePagamento(VendasNfce_FormasPag formaPagamento)
		{
			Valor = formaPagamento.Valor.ToDecimal();
			SetarPagamentoNfce(
				formaPagamento.Tipo, 
				formaPagamento.Bandeira);
		}

		/// <summary>
		/// Checks run in order and the first hit wins, so text containing both "vale" and a card
		/// brand becomes Vale; text that matches nothing falls back to Dinheiro.
		/// </summary>
		private void SetarPagamento(string tipoEspeciePagamento, int idTefCredenciadora)
		{
			if (tipoEspeciePagamento.Contains("vale"))
			{
				TipoEspeciePagamento = TipoEspeciePagamento.Vale;
				return;
			}
			if (tipoEspeciePagamento.Contains("cheque"))
			{
				TipoEspeciePagamento = TipoEspeciePagamento.Cheque;
				return;
			}
			if (tipoEspeciePagamento.Contains("prazo"))
			{
				TipoEspeciePagamento = TipoEspeciePagamento.Prazo;
				return;
			}
			if (tipoEspeciePagamento.Contains("visa") ||
			    tipoEspeciePagamento.Contains("master") ||
			    tipoEspeciePagamento.Contains("american") ||
			    tipoEspeciePagamento.Contains("hipercard") ||
			    tipoEspeciePagamento.Contains("elo") ||
			    tipoEspeciePagamento.Contains("cartao"))
			{
				Rede = tipoEspeciePagamento;
				// A card counts as Cartao only when a TEF acquirer id is present: a "visa"
				// description with id 3 gives Cartao and with id 0 gives Dinheiro, while Rede
				// keeps the text in both cases.
				TipoEspeciePagamento = idTefCredenciadora > 0 ? TipoEspeciePagamento.Cartao : TipoEspeciePagamento.Dinheiro;
				return;
			}
			TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
		}

		private void SetarPagamentoNfce(string tipoEspeciePagamento, string bandeira)
		{
			// The code string becomes an int and is cast straight to the enum, so a number that
			// matches no listed case lands in the default branch as Dinheiro.
			TipoFormaPagamento = (TipoFormaPagamento)tipoEspeciePagamento.ToInt();
			switch (TipoFormaPagamento)
			{
				case TipoFormaPagamento.Cheque:
				{
					TipoEspeciePagamento = TipoEspeciePagamento.Cheque;
					break;
				}
				case TipoFormaPagamento.CartaoDeCredito:
				case TipoFormaPagamento.CartaoDeDebito:
				{
					// Credit and debit count as Cartao only when a card brand is given.
					TipoEspeciePagamento = bandeira.IsNotNullOrEmpty() ? TipoEspeciePagamento.Cartao : TipoEspeciePagamento.Dinheiro;
					break;
				}
				case TipoFormaPagamento.CreditoLoja:
				{
					TipoEspeciePagamento = TipoEspeciePagamento.Prazo;
					break;
				}
				case TipoFormaPagamento.ValeAlimentacao:
				case TipoFormaPagamento.ValeRefeicao:
				case TipoFormaPagamento.ValePresente:
				case TipoFormaPagamento.ValeCombustivel:
				{
					TipoEspeciePagamento = TipoEspeciePagamento.Vale;
					break;
				}
				default:
				{
					TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
					break;
				}
			}
		}

		public decimal Valor { get; }
		public string Rede { get; private set; }
		public TipoFormaPagamento TipoFormaPagamento { get; private set; }
		public TipoEspeciePagamento TipoEspeciePagamento { get; private set; }
	}
}
