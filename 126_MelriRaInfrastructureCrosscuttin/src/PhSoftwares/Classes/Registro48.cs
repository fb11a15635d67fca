/*
 * Builds the fixed-width line of record type "48", which describes one fiscal document. It covers
 * emitter and service-taker fields (CnpjCpf, UF, InscricaoEstadual, IBGE municipality code),
 * document model, series, subseries, number, emission date and total value, plus an own-issue
 * flag. Instances start empty from Criar; each Com method sets a value on the current object and
 * returns a new copy from Build. ObterLinha concatenates the fields in a fixed order through the
 * Formatos helpers. Registro47S holds sequences of this type.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro48 : IRegistro
    {
        /// <summary>
        /// Backing flag for EmissaoDocumento, with no public property of its own. It starts false,
        /// so a record built without ComEmissaoPropria reports 1.
        /// </summary>
        private bool _emissaoPropria;

        #region Construtor

        private Registro48()
        { }

	    /// <summary>
	    /// Called only by Build, and the parameter order must match Build's call. Several
	    /// neighbouring strings, and the two int municipality codes, can be swapped without any
	    /// compile error.
	    /// </summary>
	    private Registro48(bool emissaoPropria, string cnpjcpfemitente, string ufemitente,
	        string inscricaoestadualemitente, int codigoibgemunicipioorigem, string cnpjcpftomadorservico,
	        string uftomadorservico, string inscricaoestadualtomadorservico, int codigoibgemunicipiodestino,
	        string codigomodelodocumento, string serie, string subserie, long numerodocumentofiscal, DateTime dataemissao,
	        decimal valortotaldocumentofiscal)
	    {
	        _emissaoPropria = emissaoPropria;
	        CnpjCpfEmitente = cnpjcpfemitente;
	        UfEmitente = ufemitente;
	        InscricaoEstadualEmitente = inscricaoestadualemitente;
	        CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;
	        CnpjCpfTomadorServico = cnpjcpftomadorservico;
	        UfTomadorServico = uftomadorservico;
	        InscricaoEstadualTomadorServico = inscricaoestadualtomadorservico;
	        CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;
	        CodigoModeloDocumento = codigomodelodocumento;
	        Serie = serie;
	        Subserie = subserie;
	        NumeroDocumentoFiscal = numerodocumentofiscal;
	        DataEmissao = dataemissao;
	        ValorTotalDocumentoFiscal = valortotaldocumentofiscal;
	    }

        #endregion

        #region Propriedades

        public string Tipo => "48";

        /// <summary>
        /// Maps the flag to the single digit written in the line: true gives 0 and false gives 1.
        /// Because it is computed, Build does not pass it; it passes _emissaoPropria instead.
        /// </summary>
        public int EmissaoDocumento => _emissaoPropria ? 0 : 1;

        public string CnpjCpfEmitente { get; protected set; }

        public string UfEmitente { get; protected set; }

        public string InscricaoEstadualEmitente { get; protected set; }

        public int CodigoIbgeMunicipioOrigem { get; protected set; }

        public string CnpjCpfTomadorServico { get; protected set; }

        public string UfTomadorServico { get; protected set; }

        public string InscricaoEstadualTomadorServico { get; protected set; }

        public int CodigoIbgeMunicipioDestino { get; protected set; }

        public string CodigoModeloDocumento { get; protected set; }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public long NumeroDocumentoFiscal { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// Written through FormatarNumerico with 2 and 12, the same arguments Registro45 uses for
        /// its kWh total.
        /// </summary>
        public decimal ValorTotalDocumentoFiscal { get; protected set; }

		#endregion

		#region Criar

		/// <summary>
		/// Returns an empty instance: null strings, 0 for numbers, default(DateTime) and the flag
		/// set to false.
		/// </summary>
		public static Registro48 Criar()
        {
            return new Registro48();
        }

        /// <summary>
        /// Copies the private flag as well as every property, so the own-issue setting carries
        /// through each Com step.
        /// </summary>
        protected Registro48 Build()
	    {
	        return new Registro48(_emissaoPropria, CnpjCpfEmitente, UfEmitente, InscricaoEstadualEmitente,
	            CodigoIbgeMunicipioOrigem, CnpjCpfTomadorServico, UfTomadorServico, InscricaoEstadualTomadorServico,
	            CodigoIbgeMunicipioDestino, CodigoModeloDocumento, Serie, Subserie, NumeroDocumentoFiscal, DataEmissao,
	            ValorTotalDocumentoFiscal);
	    }

	    /// <summary>
	    /// Same pattern as every Com method here: assign on this, then return Build(). Example:
	    /// ComEmissaoPropria(true) sets the flag on this instance and returns a copy whose
	    /// EmissaoDocumento is 0. The instance it was called on now reports 0 as well.
	    /// </summary>
	    public Registro48 ComEmissaoPropria(bool emissaoPropria)
        {
            _emissaoPropria = emissaoPropria;

            return Build();
        }

        public Registro48 ComCnpjCpfEmitente(string cnpjcpfemitente)
        {
            CnpjCpfEmitente = cnpjcpfemitente;

            return Build();
        }

        public Registro48 ComUfEmitente(string ufemitente)
        {
            UfEmitente = ufemitente;

            return Build();
        }

        public Registro48 ComInscricaoEstadualEmitente(string inscricaoestadualemitente)
        {
            InscricaoEstadualEmitente = inscricaoestadualemitente;

            return Build();
        }

        public Registro48 ComCodigoIbgeMunicipioOrigem(int codigoibgemunicipioorigem)
        {
            CodigoIbgeMunicipioOrigem = codigoibgemunicipioorigem;

            return Build();
        }

        public Registro48 ComCnpjCpfTomadorServico(string cnpjcpftomadorservico)
        {
            CnpjCpfTomadorServico = cnpjcpftomadorservico;

            return Build();
        }

        public Registro48 ComUfTomadorServico(string uftomadorservico)
        {
            UfTomadorServico = uftomadorservico;

            return Build();
        }

        public Registro48 ComInscricaoEstadualTomadorServico(string inscricaoestadualtomadorservico)
        {
            InscricaoEstadualTomadorServico = inscricaoestadualtomadorservico;

            return Build();
        }

        public Registro48 ComCodigoIbgeMunicipioDestino(int codigoibgemunicipiodestino)
        {
            CodigoIbgeMunicipioDestino = codigoibgemunicipiodestino;

            return Build();
        }

        public Registro48 ComCodigoModeloDocumento(string codigomodelodocumento)
        {
            CodigoModeloDocumento = codigomodelodocumento;

            return Build();
        }

        public Registro48 ComSerie(string serie)
        {
            Serie = serie;

            return Build();
        }

        public Registro48 ComSubserie(string subserie)
        {
            Subserie = subserie;

            return Build();
        }

        public Registro48 ComNumeroDocumentoFiscal(long numerodocumentofiscal)
        {
            NumeroDocumentoFiscal = numerodocumentofiscal;

            return Build();
        }

        public Registro48 ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;

            return Build();
        }

        public Registro48 ComValorTotalDocumentoFiscal(decimal valortotaldocumentofiscal)
        {
            ValorTotalDocumentoFiscal = valortotaldocumentofiscal;

            return Build();
        }

        #endregion

        #region Implementação do IRegistro

        /// <summary>
        /// Column order follows the concatenation: "48", the EmissaoDocumento digit (width 1),
        /// emitter fields (14, 2, 14, 7), taker fields (14, 2, 14, 7), model (2), series and
        /// subseries (5 each), number (9), date, total, then 138 blank positions. Changing one
        /// call's width or position moves every column after it.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty + Tipo +    //Tipo fixo (48)
                Formatos.FormatarNumerico(EmissaoDocumento, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(CnpjCpfEmitente, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(UfEmitente, 2, true, ' ') +
                Formatos.FormatarAlfanumerico(InscricaoEstadualEmitente, 14, true, ' ') +
                Formatos.FormatarNumerico(CodigoIbgeMunicipioOrigem, 7, true, ' ') +
                Formatos.FormatarAlfanumerico(CnpjCpfTomadorServico, 14, true, ' ') +
                Formatos.FormatarAlfanumerico(UfTomadorServico, 2, true, ' ') +
                Formatos.FormatarAlfanumerico(InscricaoEstadualTomadorServico, 14, true, ' ') +
                Formatos.FormatarNumerico(CodigoIbgeMunicipioDestino, 7, true, ' ') +
                Formatos.FormatarAlfanumerico(CodigoModeloDocumento, 2, true, ' ') +
                Formatos.FormatarAlfanumerico(Serie, 5, true, ' ') +
                Formatos.FormatarAlfanumerico(Subserie, 5, true, ' ') +
                Formatos.FormatarNumerico(NumeroDocumentoFiscal, 9, true, ' ') +
                Formatos.FormatarDataDDMMAAAA(DataEmissao) +
                Formatos.FormatarNumerico(ValorTotalDocumentoFiscal, 2, 12) +
                Formatos.FormatarAlfanumerico("", 138, true, ' ');
        }

		#endregion
	}
}
