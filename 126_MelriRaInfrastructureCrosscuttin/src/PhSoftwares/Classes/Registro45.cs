/*
 * Builds one fixed-width text line for record type "45" from consolidated-document data:
 * consumption class, document counts, kWh total, emission date range, master file name and key,
 * five ICMS ST slots of UF, base and value, and four classification codes. Creation starts with
 * Criar, which returns an empty instance. Each Com method stores its value on the instance it is
 * called on and then returns a fresh copy from Build holding every field, so a chain carries
 * earlier values forward. ObterLinha joins the fields in a fixed order through the Formatos
 * helpers, so the order of the Com calls does not change the output.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro45 : IRegistro
    {
        #region Construtor

        /// <summary>
        /// Reached only through Criar. It leaves every string null, every decimal 0 and both dates
        /// at default(DateTime), and ObterLinha still formats these defaults for any field that was
        /// never set.
        /// </summary>
        private Registro45()
        { }

        /// <summary>
        /// Called only by Build to copy state into a new object. The parameter order must match the
        /// argument order in Build exactly. Many neighbouring parameters share a type (string or
        /// decimal), so a swapped pair still compiles. Adding a field means updating this
        /// constructor, Build, a property and ObterLinha together.
        /// </summary>
        private Registro45(string codigoclasseconsumo, string quantidadedocumentosconsolidados, string documentocancelados,
            decimal consumototalacumuladokwh, DateTime dataemissaoinicial, DateTime dataemissaofinal, string nomearquivomestredocumentofiscal,
            string chavecodificacaoarquivomestre, string uficmsst1, decimal baseicmsst1, decimal valoricmsst1,
            string uficmsst2, decimal baseicmsst2, decimal valoricmsst2, string uficmsst3, decimal baseicmsst3,
            decimal valoricmsst3, string uficmsst4, decimal baseicmsst4, decimal valoricmsst4, string uficmsst5,
            decimal baseicmsst5, decimal valoricmsst5, string codigotipoligacao, string codigogrupotensao, string codigotipoassinante,
            string tiporeceita)
        {
            CodigoClasseConsumo = codigoclasseconsumo;
            QuantidadeDocumentosConsolidados = quantidadedocumentosconsolidados;
            DocumentoCancelados = documentocancelados;
            ConsumoTotalAcumuladoKwh = consumototalacumuladokwh;
            DataEmissaoInicial = dataemissaoinicial;
            DataEmissaoFinal = dataemissaofinal;
            NomeArquivoMestreDocumentoFiscal = nomearquivomestredocumentofiscal;
            ChaveCodificacaoArquivoMestre = chavecodificacaoarquivomestre;
            UfIcmsSt1 = uficmsst1;
            BaseIcmsSt1 = baseicmsst1;
            ValorIcmsSt1 = valoricmsst1;
            UfIcmsSt2 = uficmsst2;
            BaseIcmsSt2 = baseicmsst2;
            ValorIcmsSt2 = valoricmsst2;
            UfIcmsSt3 = uficmsst3;
            BaseIcmsSt3 = baseicmsst3;
            ValorIcmsSt3 = valoricmsst3;
            UfIcmsSt4 = uficmsst4;
            BaseIcmsSt4 = baseicmsst4;
            ValorIcmsSt4 = valoricmsst4;
            UfIcmsSt5 = uficmsst5;
            BaseIcmsSt5 = baseicmsst5;
            ValorIcmsSt5 = valoricmsst5;
            CodigoTipoLigacao = codigotipoligacao;
            CodigoGrupoTensao = codigogrupotensao;
            CodigoTipoAssinante = codigotipoassinante;
            TipoReceita = tiporeceita;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Computed on each read rather than stored, so Build does not pass it. It supplies the
        /// leading "45" of every line.
        /// </summary>
        public string Tipo => "45";

        public string CodigoClasseConsumo { get; protected set; }

        /// <summary>
        /// Kept as text even though the name suggests a count. ObterLinha writes it through
        /// FormatarAlfanumerico with width 6, so it never goes through the numeric formatter.
        /// </summary>
        public string QuantidadeDocumentosConsolidados { get; protected set; }

        public string DocumentoCancelados { get; protected set; }

        /// <summary>
        /// Written through FormatarNumerico with the arguments 2 and 12. The ICMS ST bases and
        /// values below use 2 and 10 instead.
        /// </summary>
        public decimal ConsumoTotalAcumuladoKwh { get; protected set; }

        /// <summary>
        /// Both emission dates go through FormatarDataDDMMAAAA. An unset date is default(DateTime),
        /// and it is still passed to the formatter rather than skipped.
        /// </summary>
        public DateTime DataEmissaoInicial { get; protected set; }

        public DateTime DataEmissaoFinal { get; protected set; }

        public string NomeArquivoMestreDocumentoFiscal { get; protected set; }

        public string ChaveCodificacaoArquivoMestre { get; protected set; }

        /// <summary>
        /// First of five parallel ICMS ST slots, each made of a UF, a base and a value. ObterLinha
        /// writes all five in order 1 to 5 whether or not they were set, so an unused slot still
        /// takes up its columns.
        /// </summary>
        public string UfIcmsSt1 { get; protected set; }

        public decimal BaseIcmsSt1 { get; protected set; }

        public decimal ValorIcmsSt1 { get; protected set; }

        public string UfIcmsSt2 { get; protected set; }

        public decimal BaseIcmsSt2 { get; protected set; }

        public decimal ValorIcmsSt2 { get; protected set; }

        public string UfIcmsSt3 { get; protected set; }

        public decimal BaseIcmsSt3 { get; protected set; }

        public decimal ValorIcmsSt3 { get; protected set; }

        public string UfIcmsSt4 { get; protected set; }

        public decimal BaseIcmsSt4 { get; protected set; }

        public decimal ValorIcmsSt4 { get; protected set; }

        public string UfIcmsSt5 { get; protected set; }

        public decimal BaseIcmsSt5 { get; protected set; }

        public decimal ValorIcmsSt5 { get; protected set; }

        public string CodigoTipoLigacao { get; protected set; }

        public string CodigoGrupoTensao { get; protected set; }

        public string CodigoTipoAssinante { get; protected set; }

        public string TipoReceita { get; protected set; }

        #endregion

        #region Criar

        /// <summary>
        /// The only public way to get an instance. The returned object is empty and is filled by
        /// chaining Com methods.
        /// </summary>
        public static Registro45 Criar()
        {
            return new Registro45();
        }

        /// <summary>
        /// Returns a separate object holding the current value of every stored property. Later Com
        /// calls on the returned copy therefore do not touch the instance Build was called on.
        /// </summary>
        protected Registro45 Build()
        {
            return new Registro45(CodigoClasseConsumo, QuantidadeDocumentosConsolidados, DocumentoCancelados,
                ConsumoTotalAcumuladoKwh, DataEmissaoInicial, DataEmissaoFinal, NomeArquivoMestreDocumentoFiscal,
                ChaveCodificacaoArquivoMestre, UfIcmsSt1, BaseIcmsSt1, ValorIcmsSt1, UfIcmsSt2, BaseIcmsSt2,
                ValorIcmsSt2, UfIcmsSt3, BaseIcmsSt3, ValorIcmsSt3, UfIcmsSt4, BaseIcmsSt4, ValorIcmsSt4, UfIcmsSt5,
                BaseIcmsSt5, ValorIcmsSt5, CodigoTipoLigacao, CodigoGrupoTensao, CodigoTipoAssinante, TipoReceita);
        }

        /// <summary>
        /// Every Com method below follows this pattern: assign on this, then return Build().
        /// Example: a = Criar(); b = a.ComCodigoClasseConsumo("01") sets "01" on a and returns b,
        /// which also holds "01". Then c = b.ComTipoReceita("1") sets the value on b and returns c
        /// holding both, while a still lacks TipoReceita. Calling a Com method on an older instance
        /// therefore changes that instance too.
        /// </summary>
        public Registro45 ComCodigoClasseConsumo(string codigoclasseconsumo)
        {
            CodigoClasseConsumo = codigoclasseconsumo;

            return Build();
        }

        public Registro45 ComQuantidadeDocumentosConsolidados(string quantidadedocumentosconsolidados)
        {
            QuantidadeDocumentosConsolidados = quantidadedocumentosconsolidados;

            return Build();
        }

        public Registro45 ComDocumentoCancelados(string documentocancelados)
        {
            DocumentoCancelados = documentocancelados;

            return Build();
        }

        public Registro45 ComConsumoTotalAcumuladoKwh(decimal consumototalacumuladokwh)
        {
            ConsumoTotalAcumuladoKwh = consumototalacumuladokwh;

            return Build();
        }

        public Registro45 ComDataEmissaoInicial(DateTime dataemissaoinicial)
        {
            DataEmissaoInicial = dataemissaoinicial;

            return Build();
        }

        public Registro45 ComDataEmissaoFinal(DateTime dataemissaofinal)
        {
            DataEmissaoFinal = dataemissaofinal;

            return Build();
        }

        public Registro45 ComNomeArquivoMestreDocumentoFiscal(string nomearquivomestredocumentofiscal)
        {
            NomeArquivoMestreDocumentoFiscal = nomearquivomestredocumentofiscal;

            return Build();
        }

        public Registro45 ComChaveCodificacaoArquivoMestre(string chavecodificacaoarquivomestre)
        {
            ChaveCodificacaoArquivoMestre = chavecodificacaoarquivomestre;

            return Build();
        }

        public Registro45 ComUfIcmsSt1(string uficmsst1)
        {
            UfIcmsSt1 = uficmsst1;

            return Build();
        }

        public Registro45 ComBaseIcmsSt1(decimal baseicmsst1)
        {
            BaseIcmsSt1 = baseicmsst1;

            return Build();
        }

        public Registro45 ComValorIcmsSt1(decimal valoricmsst1)
        {
            ValorIcmsSt1 = valoricmsst1;

            return Build();
        }

        public Registro45 ComUfIcmsSt2(string uficmsst2)
        {
            UfIcmsSt2 = uficmsst2;

            return Build();
        }

        public Registro45 ComBaseIcmsSt2(decimal baseicmsst2)
        {
            BaseIcmsSt2 = baseicmsst2;

            return Build();
        }

        public Registro45 ComValorIcmsSt2(decimal valoricmsst2)
        {
            ValorIcmsSt2 = valoricmsst2;

            return Build();
        }

        public Registro45 ComUfIcmsSt3(string uficmsst3)
        {
            UfIcmsSt3 = uficmsst3;

            return Build();
        }

        public Registro45 ComBaseIcmsSt3(decimal baseicmsst3)
        {
            BaseIcmsSt3 = baseicmsst3;

            return Build();
        }

        public Registro45 ComValorIcmsSt3(decimal valoricmsst3)
        {
            ValorIcmsSt3 = valoricmsst3;

            return Build();
        }

        public Registro45 ComUfIcmsSt4(string uficmsst4)
        {
            UfIcmsSt4 = uficmsst4;

            return Build();
        }

        public Registro45 ComBaseIcmsSt4(decimal baseicmsst4)
        {
            BaseIcmsSt4 = baseicmsst4;

            return Build();
        }

        public Registro45 ComValorIcmsSt4(decimal valoricmsst4)
        {
            ValorIcmsSt4 = valoricmsst4;

            return Build();
        }

        public Registro45 ComUfIcmsSt5(string uficmsst5)
        {
            UfIcmsSt5 = uficmsst5;

            return Build();
        }

        public Registro45 ComBaseIcmsSt5(decimal baseicmsst5)
        {
            BaseIcmsSt5 = baseicmsst5;

            return Build();
        }

        public Registro45 ComValorIcmsSt5(decimal valoricmsst5)
        {
            ValorIcmsSt5 = valoricmsst5;

            return Build();
        }

        public Registro45 ComCodigoTipoLigacao(string codigotipoligacao)
        {
            CodigoTipoLigacao = codigotipoligacao;

            return Build();
        }

        public Registro45 ComCodigoGrupoTensao(string codigogrupotensao)
        {
            CodigoGrupoTensao = codigogrupotensao;

            return Build();
        }

        public Registro45 ComCodigoTipoAssinante(string codigotipoassinante)
        {
            CodigoTipoAssinante = codigotipoassinante;

            return Build();
        }

        public Registro45 ComTipoReceita(string tiporeceita)
        {
            TipoReceita = tiporeceita;

            return Build();
        }

		#endregion

		#region Implementação do IRegistro

		/// <summary>
		/// Builds the line by plain concatenation, so the call order is the column layout: moving
		/// or inserting one call shifts every later column. The two-character Tipo plus the width
		/// arguments 2, 6 and 50 of the first three text fields add up to 60 positions before the
		/// kWh total. The last call appends a 5-wide blank filler.
		/// </summary>
		public string ObterLinha()
		{
			return string.Empty + Tipo + //Tipo fixo "45"
				Formatos.FormatarAlfanumerico(CodigoClasseConsumo, 2, true, ' ') +
				Formatos.FormatarAlfanumerico(QuantidadeDocumentosConsolidados, 6, true, ' ') +
				Formatos.FormatarAlfanumerico(DocumentoCancelados, 50, true, ' ') +
				Formatos.FormatarNumerico(ConsumoTotalAcumuladoKwh, 2, 12) +
				Formatos.FormatarDataDDMMAAAA(DataEmissaoInicial) +
				Formatos.FormatarDataDDMMAAAA(DataEmissaoFinal) +
				Formatos.FormatarAlfanumerico(NomeArquivoMestreDocumentoFiscal, 15, true, ' ') +
				Formatos.FormatarAlfanumerico(ChaveCodificacaoArquivoMestre, 32, true, ' ') +
				Formatos.FormatarAlfanumerico(UfIcmsSt1, 2, true, ' ') +
				Formatos.FormatarNumerico(BaseIcmsSt1, 2, 10) +
				Formatos.FormatarNumerico(ValorIcmsSt1, 2, 10) +
				Formatos.FormatarAlfanumerico(UfIcmsSt2, 2, true, ' ') +
				Formatos.FormatarNumerico(BaseIcmsSt2, 2, 10) +
				Formatos.FormatarNumerico(ValorIcmsSt2, 2, 10) +
				Formatos.FormatarAlfanumerico(UfIcmsSt3, 2, true, ' ') +
				Formatos.FormatarNumerico(BaseIcmsSt3, 2, 10) +
				Formatos.FormatarNumerico(ValorIcmsSt3, 2, 10) +
				Formatos.FormatarAlfanumerico(UfIcmsSt4, 2, true, ' ') +
				Formatos.FormatarNumerico(BaseIcmsSt4, 2, 10) +
				Formatos.FormatarNumerico(ValorIcmsSt4, 2, 10) +
				Formatos.FormatarAlfanumerico(UfIcmsSt5, 2, true, ' ') +
				Formatos.FormatarNumerico(BaseIcmsSt5, 2, 10) +
				Formatos.FormatarNumerico(ValorIcmsSt5, 2, 10) +
				Formatos.FormatarAlfanumerico(CodigoTipoLigacao, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(CodigoGrupoTensao, 2, true, ' ') +
				Formatos.FormatarAlfanumerico(CodigoTipoAssinante, 2, true, ' ') +
				Formatos.FormatarAlfanumerico(TipoReceita, 1, true, ' ') +
				Formatos.FormatarAlfanumerico("", 5, true, ' ');
		}

		#endregion
	}
}
