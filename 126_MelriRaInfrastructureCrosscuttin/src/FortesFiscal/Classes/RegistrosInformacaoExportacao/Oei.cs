using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.RegistrosInformacaoExportacao
{
	/// <summary>
	/// OEI line for one exported item, with its document, participant, quantity and memorando.
	/// </summary>
	[Serializable]
	public class Oei : IRegistro
	{
		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "OEI"; }
		}

		/// <summary>
		/// Campo 02 - @cEspecie@ - Especie do documento fiscal<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|5@
		/// </summary>
		public string Especie
		{
			// Fixed especie, as in Dfe.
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
		/// Campo 10 - @nParticipante@ - Cliente ou fornecedor do documento. O participante deve estar cadastrado no arquivo<br/>
		/// numerico_inteiro -> @Obrigatorio-Sim@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int Participante { get; protected set; }

		/// <summary>
		/// Campo 11 - @cUnidadeMedida@ - Unidade de Medida produto de exportacao<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|6@
		/// </summary>
		public string UnidadeMedida { get; protected set; }

		/// <summary>
		/// Campo 12 - @nQuantidade@ - Quantidade exportada do produto<br/>
		/// numerico_decimal -> @Obrigatorio-Sim@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal Quantidade { get; protected set; }

		/// <summary>
		/// Campo 13 - @cNumeroMemorando@ - Numero do memorando<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|255@
		/// </summary>
		public string NumeroMemorando { get; protected set; }

		#endregion

		#region Métodos

		/// <inheritdoc />
		public string ObterLinha()
		{
			// Participante is an integer field; it has to match a participant registered elsewhere
			// in the same file.
			return Tipo
				+ Formatos.FormatarAlfanumerico(Especie, 5)
				+ Formatos.FormatarAlfanumerico(ChaveEletronica, 44)
				+ Formatos.FormatarAlfanumerico(Serie, 3)
				+ Formatos.FormatarAlfanumerico(Numero, 9)
				+ Formatos.FormatarData(Data)
				+ Formatos.FormatarInteiro(Participante)
				+ Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
				+ Formatos.FormatarNumerico(Quantidade, 2)
				+ Formatos.FormatarAlfanumerico(NumeroMemorando, 255);
		}

		#endregion

		#region Construtores

		/// <summary>
		/// Empty builder start, reached through Criar.
		/// </summary>
		private Oei(){}

		private Oei(string chaveeletronica, string serie, string numero, DateTime data, int participante, string unidademedida, decimal quantidade, string numeromemorando)
		{
			ChaveEletronica = chaveeletronica;
			Serie = serie;
			Numero = numero;
			Data = data;
			Participante = participante;
			UnidadeMedida = unidademedida;
			Quantidade = quantidade;
			NumeroMemorando = numeromemorando;
		}

		#endregion

		#region Builder

		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Oei Build()
		{
			return new Oei(ChaveEletronica, Serie, Numero, Data, Participante, UnidadeMedida, Quantidade, NumeroMemorando);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Oei Criar()
		{
			return new Oei();
		}

		public Oei ComChaveEletronica(string chaveeletronica)
		{
			ChaveEletronica = chaveeletronica;
			return Build();
		}

		public Oei ComSerie(string serie)
		{
			Serie = serie;
			return Build();
		}

		public Oei ComNumero(string numero)
		{
			Numero = numero;
			return Build();
		}

		public Oei ComData(DateTime data)
		{
			Data = data;
			return Build();
		}

		public Oei ComParticipante(int participante)
		{
			Participante = participante;
			return Build();
		}

		public Oei ComUnidadeMedida(string unidademedida)
		{
			UnidadeMedida = unidademedida;
			return Build();
		}

		public Oei ComQuantidade(decimal quantidade)
		{
			Quantidade = quantidade;
			return Build();
		}

		/// <summary>
		/// The memorando is taken as a long and stored as plain digits; the 255-character field
		/// allows far more than a long can produce.
		/// </summary>
		public Oei ComNumeroMemorando(long numeromemorando)
		{
			NumeroMemorando = numeromemorando.ToString();
			return Build();
		}
		#endregion

	}
}
