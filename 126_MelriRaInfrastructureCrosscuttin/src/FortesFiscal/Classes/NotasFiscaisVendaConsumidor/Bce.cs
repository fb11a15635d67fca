using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
	/// <summary>
	/// BCE line for a consumer benefit payment.
	/// </summary>
	[Serializable]
	public class Bce : IRegistro
	{
		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "BCE"; }
		}

		/// <summary>
		/// Campo 02 - @cCodigoBeneficiario@ - Codigo do beneficiario que representa o impresso fiscal<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|9@
		/// </summary>
		public string CodigoBeneficiario { get; protected set; }

		/// <summary>
		/// Campo 03 - @nValorPago@ - Valor pago pelo beneficiario<br/>
		/// numerico_decimal -> @Obrigatorio-Sim@ @Tamanho-Numericodecimal|5.2@
		/// </summary>
		public decimal ValorPago { get; protected set; }

		#endregion

		#region Métodos

		/// <inheritdoc />
		public string ObterLinha()
		{
			// The beneficiary code takes 9 characters, followed by the amount paid with 2
			// decimals.
			return Tipo
				+ Formatos.FormatarAlfanumerico(CodigoBeneficiario, 9)
				+ Formatos.FormatarNumerico(ValorPago, 2);
		}

		#endregion

		#region Construtores

		/// <summary>
		/// Empty builder start; both fields stay at their defaults until they are set.
		/// </summary>
		private Bce() { }

		private Bce(string codigobeneficiario, decimal valorpago)
		{
			CodigoBeneficiario = codigobeneficiario;
			ValorPago = valorpago;
		}

		#endregion

		#region Builder
		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Bce Build()
		{
			return new Bce(CodigoBeneficiario, ValorPago);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Bce Criar()
		{
			return new Bce();
		}

		public Bce ComCodigoBeneficiario(string codigobeneficiario)
		{
			CodigoBeneficiario = codigobeneficiario;
			return Build();
		}

		public Bce ComValorPago(decimal valorpago)
		{
			ValorPago = valorpago;
			return Build();
		}

		#endregion
	}
}
