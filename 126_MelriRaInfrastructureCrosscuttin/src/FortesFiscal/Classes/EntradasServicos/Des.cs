/*
 * Holds the data of a DES record, which ties an establishment and a participant to a federal tax
 * payment with its amounts, dates and generating movement, and renders it as one text line through
 * ObterLinha. Criar yields an empty instance; each Com method assigns one value on the instance it
 * is called on and then Build copies all fourteen values into a new instance, so a chain carries
 * every earlier value forward. ObterLinha writes the tag and then each value in a fixed order
 * through the Formatos helpers, choosing the alphanumeric, integer, numeric or date formatter by
 * the field's type. Calls may come in any order, because nothing is formatted until ObterLinha
 * runs.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
	public class Des : IRegistro
	{
		/// <summary>
		/// Used only by Criar; the public way to get an instance is Criar followed by the Com
		/// chain.
		/// </summary>
		private Des() { }

		/// <summary>
		/// Reached only through Build, whose argument list must keep this exact order; several
		/// neighbours share a type, so a swap would compile and move data between fields.
		/// </summary>
		private Des(string estabelecimento,
			int participante,
			DateTime dataapuracao,
			string codigotributofederal,
			string codigoreceita,
			decimal valorprincipal,
			decimal valormulta,
			decimal valorjuros,
			DateTime datavencimento,
			DateTime datapagamento,
			string observacao,
			string especiemovimentogeradordarf,
			string numeromovimentogeradordarf,
			DateTime dataemissaomovimentogeradordarf)
		{
			Estabelecimento = estabelecimento;
			Participante = participante;
			DataApuracao = dataapuracao;
			CodigoTributoFederal = codigotributofederal;
			CodigoReceita = codigoreceita;
			ValorPrincipal = valorprincipal;
			ValorMulta = valormulta;
			ValorJuros = valorjuros;
			DataVencimento = datavencimento;
			DataPagamento = datapagamento;
			Observacao = observacao;
			EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;
			NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;
			DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;
		}
		public string Tipo
		{
			get { return "DES"; }
		}

		/// <summary>
		/// Values never set keep their type defaults: null for the strings, 0 for Participante and
		/// DateTime.MinValue for the four dates, and these reach the Formatos calls unchanged.
		/// </summary>
		public string Estabelecimento { get; protected set; }
		public int Participante { get; protected set; }
		public DateTime DataApuracao { get; protected set; }
		public string CodigoTributoFederal { get; protected set; }
		public string CodigoReceita { get; protected set; }
		public decimal ValorPrincipal { get; protected set; }
		public decimal ValorMulta { get; protected set; }
		public decimal ValorJuros { get; protected set; }
		public DateTime DataVencimento { get; protected set; }
		public DateTime DataPagamento { get; protected set; }
		public string Observacao { get; protected set; }
		public string EspecieMovimentoGeradorDarf { get; protected set; }
		public string NumeroMovimentoGeradorDarf { get; protected set; }
		public DateTime DataEmissaoMovimentoGeradorDarf { get; protected set; }

		/// <summary>
		/// Four dates are written here; any of them left unset reaches FormatarData as
		/// DateTime.MinValue. Observacao is the only text field given 0 as the second argument,
		/// while the others get 4, 1, 4, 5 or 15.
		/// </summary>
		public string ObterLinha()
		{
			return Tipo
				+ Formatos.FormatarAlfanumerico(Estabelecimento, 4)
				+ Formatos.FormatarInteiro(Participante)
				+ Formatos.FormatarData(DataApuracao)
				+ Formatos.FormatarAlfanumerico(CodigoTributoFederal, 1)
				+ Formatos.FormatarAlfanumerico(CodigoReceita, 4)
				+ Formatos.FormatarNumerico(ValorPrincipal, 2)
				+ Formatos.FormatarNumerico(ValorMulta, 2)
				+ Formatos.FormatarNumerico(ValorJuros, 2)
				+ Formatos.FormatarData(DataVencimento)
				+ Formatos.FormatarData(DataPagamento)
				+ Formatos.FormatarAlfanumerico(Observacao, 0)
				+ Formatos.FormatarAlfanumerico(EspecieMovimentoGeradorDarf, 5)
				+ Formatos.FormatarAlfanumerico(NumeroMovimentoGeradorDarf, 15)
				+ Formatos.FormatarData(DataEmissaoMovimentoGeradorDarf);
		}

		/// <summary>
		/// Copies the current state into a new instance; the instance the Com method was called on
		/// keeps the changed value as well.
		/// </summary>
		protected Des Build()
		{
			return new Des(Estabelecimento, Participante, DataApuracao, CodigoTributoFederal, CodigoReceita, ValorPrincipal, ValorMulta, ValorJuros, DataVencimento, DataPagamento, Observacao, EspecieMovimentoGeradorDarf, NumeroMovimentoGeradorDarf, DataEmissaoMovimentoGeradorDarf);
		}

		public static Des Criar()
		{
			return new Des();
		}

		/// <summary>
		/// Example: Criar().ComEstabelecimento("0001").ComParticipante(7) returns copy A holding
		/// "0001", then sets 7 on A and returns copy B holding both.
		/// </summary>
		public Des ComEstabelecimento(string estabelecimento)
		{
			Estabelecimento = estabelecimento;

			return Build();
		}

		public Des ComParticipante(int participante)
		{
			Participante = participante;

			return Build();
		}

		public Des ComDataApuracao(DateTime dataapuracao)
		{
			DataApuracao = dataapuracao;

			return Build();
		}

		public Des ComCodigoTributoFederal(string codigotributofederal)
		{
			CodigoTributoFederal = codigotributofederal;

			return Build();
		}

		public Des ComCodigoReceita(string codigoreceita)
		{
			CodigoReceita = codigoreceita;

			return Build();
		}

		public Des ComValorPrincipal(decimal valorprincipal)
		{
			ValorPrincipal = valorprincipal;

			return Build();
		}

		public Des ComValorMulta(decimal valormulta)
		{
			ValorMulta = valormulta;

			return Build();
		}

		public Des ComValorJuros(decimal valorjuros)
		{
			ValorJuros = valorjuros;

			return Build();
		}

		public Des ComDataVencimento(DateTime datavencimento)
		{
			DataVencimento = datavencimento;

			return Build();
		}

		public Des ComDataPagamento(DateTime datapagamento)
		{
			DataPagamento = datapagamento;

			return Build();
		}

		public Des ComObservacao(string observacao)
		{
			Observacao = observacao;

			return Build();
		}

		public Des ComEspecieMovimentoGeradorDarf(string especiemovimentogeradordarf)
		{
			EspecieMovimentoGeradorDarf = especiemovimentogeradordarf;

			return Build();
		}

		public Des ComNumeroMovimentoGeradorDarf(string numeromovimentogeradordarf)
		{
			NumeroMovimentoGeradorDarf = numeromovimentogeradordarf;

			return Build();
		}

		/// <summary>
		/// Last setter of the chain in the same style; ObterLinha writes this date at the end of
		/// the line.
		/// </summary>
		public Des ComDataEmissaoMovimentoGeradorDarf(DateTime dataemissaomovimentogeradordarf)
		{
			DataEmissaoMovimentoGeradorDarf = dataemissaomovimentogeradordarf;

			return Build();
		}
	}
}
