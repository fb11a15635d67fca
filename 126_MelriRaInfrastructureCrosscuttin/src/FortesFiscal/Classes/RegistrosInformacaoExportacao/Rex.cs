using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.RegistrosInformacaoExportacao
{
	/// <summary>
	/// REX line for one export declaration; its Dfe documents are held in a list and are not part
	/// of this line.
	/// </summary>
	[Serializable]
	public class Rex : IRegistro
	{
		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "REX"; }
		}

		/// <summary>
		/// Campo 02 - @nTipoDocumento@ - Tipo de documento de registro de exportacao&nbsp;<br/>
		/// numerico_inteiro -> @Obrigatorio-Nao@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int TipoDocumento { get; protected set; }

		/// <summary>
		/// Campo 03 - @cNumeroDeclaracao@ - Numero da declaracao na exportacao&nbsp;<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|11@
		/// </summary>
		public string NumeroDeclaracao { get; protected set; }

		/// <summary>
		/// Campo 04 - @dDataDeclaracao@ - Data da declaracao da exportacao<br/>
		/// data -> @Obrigatorio-Sim@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime DataDeclaracao { get; protected set; }

		/// <summary>
		/// Campo 05 - @nNatureza@ - Natureza da exportacao&nbsp;<br/>
		/// numerico_inteiro -> @Obrigatorio-Nao@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int NaturezaExportacao { get; protected set; }

		/// <summary>
		/// Campo 06 - @cNumeroRegistroExportacao@ - Numero do registro da exportacao&nbsp;<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|18@
		/// </summary>
		public string NumeroRegistroExportacao { get; protected set; }

		/// <summary>
		/// Campo 07 - @dDataRegistroExportacao@ - Data do registro da exportacao<br/>
		/// data -> @Obrigatorio-Sim@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime DataRegistroExportacao { get; protected set; }

		/// <summary>
		/// Campo 08 - @cNumeroConhecimentoEmbarque@ - Numero do conhecimento de embarque <br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|18@
		/// </summary>
		public string NumeroConhecimentoEmbarque { get; protected set; }

		/// <summary>
		/// Campo 09 - @dDataConhecimentoEmbarque@ - Data do conhecimento de embarque&nbsp;<br/>
		/// data -> @Obrigatorio-Sim@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime DataConhecimentoEmbarque { get; protected set; }

		/// <summary>
		/// Campo 10 - @dDataAverbacao@ - Data da averbacao na exportacao&nbsp;<br/>
		/// data -> @Obrigatorio-Nao@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime DataAverbacao { get; protected set; }

		/// <summary>
		/// Campo 11 - @cTipoConhecimentoEmbarque@ - Tipo de conhecimento de embarque&nbsp;<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|2@
		/// </summary>
		public string TipoConhecimentoEmbarque { get; protected set; }

		/// <summary>
		/// Campo 12 - @nPais@ - Pais do destino da exportacao&nbsp;<br/>
		/// numerico_inteiro -> @Obrigatorio-Nao@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int Pais { get; protected set; }

		/// <summary>
		/// Registro Dfe - Documentos internos complementares da exportacao<br/>
		/// </summary>
		public IEnumerable<Dfe> Dfe { get; protected set; }

		#endregion

		#region Métodos

		/// <inheritdoc />
		public string ObterLinha()
		{
			// Date fields are always written, so unset dates go out as DateTime.MinValue formatted
			// by FormatarData.
			return Tipo
				+ Formatos.FormatarInteiro(TipoDocumento)
				+ Formatos.FormatarAlfanumerico(NumeroDeclaracao, 11)
				+ Formatos.FormatarData(DataDeclaracao)
				+ Formatos.FormatarInteiro(NaturezaExportacao)
				+ Formatos.FormatarAlfanumerico(NumeroRegistroExportacao, 18)
				+ Formatos.FormatarData(DataRegistroExportacao)
				+ Formatos.FormatarAlfanumerico(NumeroConhecimentoEmbarque, 18)
				+ Formatos.FormatarData(DataConhecimentoEmbarque)
				+ Formatos.FormatarData(DataAverbacao)
				+ Formatos.FormatarAlfanumerico(TipoConhecimentoEmbarque, 2)
				+ Formatos.FormatarInteiro(Pais);
		}

		#endregion

		#region Construtor

		private Rex(){}

		private Rex(int tipodocumento, string numerodeclaracao, DateTime datadeclaracao, int naturezaexportacao, string numeroregistroexportacao, DateTime dataregistroexportacao, string numeroconhecimentoembarque, DateTime dataconhecimentoembarque, DateTime dataaverbacao, string tipoconhecimentoembarque, int pais, IEnumerable<Dfe> dfe)
		{
			TipoDocumento = tipodocumento;
			NumeroDeclaracao = numerodeclaracao;
			DataDeclaracao = datadeclaracao;
			NaturezaExportacao = naturezaexportacao;
			NumeroRegistroExportacao = numeroregistroexportacao;
			DataRegistroExportacao = dataregistroexportacao;
			NumeroConhecimentoEmbarque = numeroconhecimentoembarque;
			DataConhecimentoEmbarque = dataconhecimentoembarque;
			DataAverbacao = dataaverbacao;
			TipoConhecimentoEmbarque = tipoconhecimentoembarque;
			Pais = pais;
			Dfe = dfe;
		}
		#endregion

		#region Builder
		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Rex Build()
		{
			// Three DateTime parameters sit next to each other here, so their order has to match
			// the constructor.
			return new Rex(TipoDocumento, NumeroDeclaracao, DataDeclaracao, NaturezaExportacao, NumeroRegistroExportacao, DataRegistroExportacao, NumeroConhecimentoEmbarque, DataConhecimentoEmbarque, DataAverbacao, TipoConhecimentoEmbarque, Pais, Dfe);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Rex Criar()
		{
			return new Rex();
		}

		public Rex ComTipoDocumento(int tipodocumento)
		{
			TipoDocumento = tipodocumento;
			return Build();
		}

		public Rex ComNumeroDeclaracao(string numerodeclaracao)
		{
			NumeroDeclaracao = numerodeclaracao;
			return Build();
		}

		public Rex ComDataDeclaracao(DateTime datadeclaracao)
		{
			DataDeclaracao = datadeclaracao;
			return Build();
		}

		public Rex ComNaturezaExportacao(int naturezaexportacao)
		{
			NaturezaExportacao = naturezaexportacao;
			return Build();
		}

		public Rex ComNumeroRegistroExportacao(string numeroregistroexportacao)
		{
			NumeroRegistroExportacao = numeroregistroexportacao;
			return Build();
		}

		public Rex ComDataRegistroExportacao(DateTime dataregistroexportacao)
		{
			DataRegistroExportacao = dataregistroexportacao;
			return Build();
		}

		public Rex ComNumeroConhecimentoEmbarque(string numeroconhecimentoembarque)
		{
			NumeroConhecimentoEmbarque = numeroconhecimentoembarque;
			return Build();
		}

		public Rex ComDataConhecimentoEmbarque(DateTime dataconhecimentoembarque)
		{
			DataConhecimentoEmbarque = dataconhecimentoembarque;
			return Build();
		}

		public Rex ComDataAverbacao(DateTime dataaverbacao)
		{
			DataAverbacao = dataaverbacao;
			return Build();
		}

		/// <summary>
		/// Padded to two digits with leading zeros, so 1 becomes "01" to fill the 2-character
		/// field.
		/// </summary>
		public Rex ComTipoConhecimentoEmbarque(int tipoconhecimentoembarque)
		{
			TipoConhecimentoEmbarque = HelperInteger.ToStringLeftZero(tipoconhecimentoembarque, 2);
			return Build();
		}

		public Rex ComPais(int pais)
		{
			Pais = pais;
			return Build();
		}

		public Rex ComDfe(IEnumerable<Dfe> dfe)
		{
			Dfe = dfe;
			return Build();
		}
		#endregion
	}
}
