/*
 * Holds a record of type 3310 with two text codes and one Decimal. It is built through Criar and
 * chained Com methods, each of which updates the receiver and returns a copy from Build.
 * ObterLinha writes the type code, both codes, the value and Formatos.Delimitador. Registro3300
 * keeps a sequence of these objects in its Registro3310 property.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3310 : IRegistro
	{
		#region Private Constructors

		private Registro3310() { }

		/// <summary>
		/// Only Build calls this constructor. The two String parameters must keep Build's order,
		/// since swapping them would still compile and exchange the two codes.
		/// </summary>
		private Registro3310(
			String codigocentrocustodebito,
			String codigocentrocustocredito,
			Decimal valorrateio)
		{
			CodigoCentroCustoDebito = codigocentrocustodebito;
			CodigoCentroCustoCredito = codigocentrocustocredito;
			ValorRateio = valorrateio;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			get { return "3310"; }
		}

		/// <summary>
		/// Tamanho máximo: 20 caracteres
		/// </summary>
		public String CodigoCentroCustoDebito { get; protected set; }

		/// <summary>
		/// Tamanho máximo: 20 caracteres
		/// </summary>
		public String CodigoCentroCustoCredito { get; protected set; }

		/// <summary>
		/// Tamanho máximo: 15 casas decimais
		/// </summary>
		public Decimal ValorRateio { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3310 Criar()
		{
			return new Registro3310();
		}

		protected Registro3310 Build()
		{
			return new Registro3310(
				CodigoCentroCustoDebito,
				CodigoCentroCustoCredito,
				ValorRateio);
		}

		#endregion

		#region Public Methods

		public Registro3310 ComCodigoCentroCustoDebito(String codigocentrocustodebito)
		{
			CodigoCentroCustoDebito = codigocentrocustodebito;
			return Build();
		}

		public Registro3310 ComCodigoCentroCustoCredito(String codigocentrocustocredito)
		{
			CodigoCentroCustoCredito = codigocentrocustocredito;
			return Build();
		}

		public Registro3310 ComValorRateio(Decimal valorrateio)
		{
			ValorRateio = valorrateio;
			return Build();
		}

		/// <summary>
		/// Debit code is written before credit code. ValorRateio passes 2 to FormatarNumerico and
		/// both codes pass 0 to FormatarAlfanumerico.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) +
				Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) +
				Formatos.FormatarNumerico(ValorRateio, 2) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
