using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ResumosMovimentoDiario
{
	/// <summary>
	/// RRM line with the amount for one state and municipality; it belongs to the Rrm list of an
	/// Rmd.
	/// </summary>
	[Serializable]
	public class Rrm : IRegistro
	{
		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "RRM"; }
		}

		/// <summary>
		/// Campo 06 - @cUF@ - Unidade da Federacao<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|2@
		/// </summary>
		public string Uf { get; protected set; }


		/// <summary>
		/// Campo 07 - Municipio<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|5@
		/// </summary>
		public string Municipio { get; protected set; }

		/// <summary>
		/// Campo 08 - @nValor@ - Valor na Unidade da Federacao<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal Valor { get; protected set; }

		#endregion

		#region Métodos

		/// <inheritdoc />
		public string ObterLinha()
		{
			// State takes 2 characters and municipality 5, followed by the value with 2 decimals.
			return Tipo
				+ Formatos.FormatarAlfanumerico(Uf, 2)
				+ Formatos.FormatarAlfanumerico(Municipio, 5)
				+ Formatos.FormatarNumerico(Valor, 2);
		}

		#endregion

		#region Construtor

		private Rrm() {}

		private Rrm(string uf, string municipio, decimal valor)
		{
			Uf = uf;
			Municipio = municipio;
			Valor = valor;
		}

		#endregion

		#region Builder

		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Rrm Build()
		{
			return new Rrm(Uf, Municipio, Valor);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Rrm Criar()
		{
			return new Rrm();
		}

		public Rrm ComUf(string uf)
		{
			Uf = uf;
			return Build();
		}

		/// <summary>
		/// Keeps 5 characters of the number's text starting at index 2, which drops the first two
		/// digits to fit the 5-character field; shorter numbers depend on how CopiarTexto handles
		/// the range.
		/// </summary>
		public Rrm ComMunicipio(int municipio)
		{
			string municipioEncurtado = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);
			Municipio = municipioEncurtado;
			return Build();
		}

		public Rrm ComValor(decimal valor)
		{
			Valor = valor;
			return Build();
		}

		#endregion
	}
}
