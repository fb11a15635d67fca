using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.RegistrosInformacaoExportacao
{
	/// <summary>
	/// DFE line for an internal document linked to an export; it is listed under a Rex, and its own
	/// Oei items are not written in this line.
	/// </summary>
	[Serializable]
	public class Dfe : IRegistro
	{
		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "DFE"; }
		}

		/// <summary>
		/// Campo 02 - @cEspecie@ - Especie do documento fiscal<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|5@
		/// </summary>
		public string Especie
		{
			// Always written as "NFE", padded to the 5-character especie field.
			get { return "NFE"; }
		}

		/// <summary>
		/// Campo 03 - @cChaveEletronica@ - Chave eletronica do documento fiscal<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|44@
		/// </summary>
		public string ChaveEletronica { get; protected set; }

		/// <summary>
		/// Campo 04 - @cSerie@ - Serie do documento fiscal<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|3@
		/// </summary>
		public string Serie { get; protected set; }

		/// <summary>
		/// Campo 06 - @cNumero@ - Numero do documento fiscal<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|9@
		/// </summary>
		public string Numero { get; protected set; }

		/// <summary>
		/// Campo 07 - @dData@ - Data do documento fiscal<br/>
		/// data -> @Obrigatorio-Sim@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime Data { get; protected set; }

		/// <summary>
		/// Campo 09 - @nProduto@ - Produto de exportacao<br/>
		/// numerico_inteiro -> @Obrigatorio-Sim@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int Produto { get; protected set; }

		/// <summary>
		/// Registro OEI<br/>
		/// </summary>
		public IEnumerable<Oei> Oei { get; protected set; }

		#endregion

		#region Métodos

		/// <inheritdoc />
		public string ObterLinha()
		{
			// Number width is 9 and the key width 44; values longer than these depend on how
			// FormatarAlfanumerico treats overflow.
			return Tipo
				+ Formatos.FormatarAlfanumerico(Especie, 5)
				+ Formatos.FormatarAlfanumerico(ChaveEletronica, 44)
				+ Formatos.FormatarAlfanumerico(Serie, 3)
				+ Formatos.FormatarAlfanumerico(Numero, 9)
				+ Formatos.FormatarData(Data)
				+ Formatos.FormatarInteiro(Produto);
		}

		#endregion

		#region Construtores

		private Dfe() {}

		private Dfe(string chaveeletronica, string serie, string numero, DateTime data, int produto, IEnumerable<Oei> oei)
		{
			ChaveEletronica = chaveeletronica;
			Serie = serie;
			Numero = numero;
			Data = data;
			Produto = produto;
			Oei = oei;
		}

		#endregion

		#region Builder

		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Dfe Build()
		{
			return new Dfe(ChaveEletronica, Serie, Numero, Data, Produto, Oei);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Dfe Criar()
		{
			return new Dfe();
		}

		public Dfe ComChaveEletronica(string chaveeletronica)
		{
			ChaveEletronica = chaveeletronica;
			return Build();
		}

		public Dfe ComSerie(string serie)
		{
			Serie = serie;
			return Build();
		}

		/// <summary>
		/// Accepts a long and stores its decimal text with no padding, so leading zeros are never
		/// added here.
		/// </summary>
		public Dfe ComNumero(long numero)
		{
			Numero = numero.ToString();
			return Build();
		}

		public Dfe ComData(DateTime data)
		{
			Data = data;
			return Build();
		}

		public Dfe ComProduto(int produto)
		{
			Produto = produto;
			return Build();
		}

		public Dfe ComOei(IEnumerable<Oei> oei)
		{
			Oei = oei;
			return Build();
		}
		#endregion

	}
}
