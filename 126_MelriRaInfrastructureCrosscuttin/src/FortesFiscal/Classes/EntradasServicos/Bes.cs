/*
 * Holds the settlement amounts and date of a BES record and renders them as one text line through
 * ObterLinha. Callers start from Criar, which yields an instance with every value at its default,
 * and then chain the Com methods. Each Com method assigns its value on the instance it is called
 * on, then Build copies all ten values into a new instance, so every later call in a chain sees
 * the earlier ones. ObterLinha writes the fixed tag first and then each value in a fixed order
 * through the Formatos helpers, so that order defines the line layout.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
	public class Bes : IRegistro
	{
		/// <summary>
		/// Reached only through Build, which passes the current values in the same order as the
		/// parameters here; a swapped argument would silently move an amount into another field.
		/// </summary>
		private Bes(DateTime databaixa,
			decimal valorbaixa,
			decimal valormulta,
			decimal valorjuros,
			decimal valorcofinsretido,
			decimal valorpisretido,
			decimal valorcslretido,
			decimal valortotal,
			decimal valordesconto,
			decimal valorirrfretido)
		{
			DataBaixa = databaixa;
			ValorBaixa = valorbaixa;
			ValorMulta = valormulta;
			ValorJuros = valorjuros;
			ValorCofinsRetido = valorcofinsretido;
			ValorPisRetido = valorpisretido;
			ValorCslRetido = valorcslretido;
			ValorTotal = valortotal;
			ValorDesconto = valordesconto;
			ValorIrrfRetido = valorirrfretido;
		}

		/// <summary>
		/// Used only by Criar, so outside code cannot build a half-filled record any other way than
		/// through the chain.
		/// </summary>
		private Bes() { }

		public string Tipo
		{
			get { return "BES"; }
		}

		/// <summary>
		/// Values never set keep their type defaults, DateTime.MinValue for the date and 0 for each
		/// amount, and ObterLinha formats them like any other value.
		/// </summary>
		public DateTime DataBaixa { get; protected set; }
		public decimal ValorBaixa { get; protected set; }
		public decimal ValorMulta { get; protected set; }
		public decimal ValorJuros { get; protected set; }
		public decimal ValorCofinsRetido { get; protected set; }
		public decimal ValorPisRetido { get; protected set; }
		public decimal ValorCslRetido { get; protected set; }
		public decimal ValorTotal { get; protected set; }
		public decimal ValorDesconto { get; protected set; }
		public decimal ValorIrrfRetido { get; protected set; }

		/// <summary>
		/// Adds no separator of its own; any delimiting comes from the Formatos methods. Every
		/// amount is formatted with 2 as the second argument.
		/// </summary>
		public string ObterLinha()
		{
			return Tipo
				+ Formatos.FormatarData(DataBaixa)
				+ Formatos.FormatarNumerico(ValorBaixa, 2)
				+ Formatos.FormatarNumerico(ValorMulta, 2)
				+ Formatos.FormatarNumerico(ValorJuros, 2)
				+ Formatos.FormatarNumerico(ValorCofinsRetido, 2)
				+ Formatos.FormatarNumerico(ValorPisRetido, 2)
				+ Formatos.FormatarNumerico(ValorCslRetido, 2)
				+ Formatos.FormatarNumerico(ValorTotal, 2)
				+ Formatos.FormatarNumerico(ValorDesconto, 2)
				+ Formatos.FormatarNumerico(ValorIrrfRetido, 2);
		}

		/// <summary>
		/// Copies the state into a fresh instance; the instance the Com method was called on keeps
		/// the changed value too.
		/// </summary>
		protected Bes Build()
		{
			return new Bes(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrrfRetido);
		}

		public static Bes Criar()
		{
			return new Bes();
		}

		/// <summary>
		/// Example: Criar().ComDataBaixa(d).ComValorBaixa(10m) returns copy A holding d, then sets
		/// 10 on A and returns copy B holding both d and 10.
		/// </summary>
		public Bes ComDataBaixa(DateTime databaixa)
		{
			DataBaixa = databaixa;

			return Build();
		}

		public Bes ComValorBaixa(decimal valorbaixa)
		{
			ValorBaixa = valorbaixa;

			return Build();
		}

		public Bes ComValorMulta(decimal valormulta)
		{
			ValorMulta = valormulta;

			return Build();
		}

		public Bes ComValorJuros(decimal valorjuros)
		{
			ValorJuros = valorjuros;

			return Build();
		}

		public Bes ComValorCofinsRetido(decimal valorcofinsretido)
		{
			ValorCofinsRetido = valorcofinsretido;

			return Build();
		}

		public Bes ComValorPisRetido(decimal valorpisretido)
		{
			ValorPisRetido = valorpisretido;

			return Build();
		}

		public Bes ComValorCslRetido(decimal valorcslretido)
		{
			ValorCslRetido = valorcslretido;

			return Build();
		}

		public Bes ComValorTotal(decimal valortotal)
		{
			ValorTotal = valortotal;

			return Build();
		}

		public Bes ComValorDesconto(decimal valordesconto)
		{
			ValorDesconto = valordesconto;

			return Build();
		}

		public Bes ComValorIrrfRetido(decimal valorirrfretido)
		{
			ValorIrrfRetido = valorirrfretido;

			return Build();
		}
	}
}
