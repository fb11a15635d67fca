/*
 * Builds the type 53 record and renders it as one line. Two private flags, set by
 * ComTipoOperacaoSaida and ComEmissaoPropria, are not written directly; they reach the line
 * through the computed TipoOperacao and IndicadorEmitente, while the other fields are plain
 * properties. As in the other records, each Com call assigns to the receiver and returns a fresh
 * copy built from all current values, flags included.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro53 : IRegistro
    {
        public string Tipo => "53";
        /// <summary>
        /// Both flags start false, so an instance from Criar reports TipoOperacao 0 and
        /// IndicadorEmitente 1 until the flags are set.
        /// </summary>
        private bool _saida;
        private bool _emissaoPropria;
        /// <summary>
        /// Maps the saida flag to 1 when true and to 0 when false.
        /// </summary>
        public int TipoOperacao => _saida ? 1 : 0;
        /// <summary>
        /// Inverted relative to its flag: own emission gives 0 and anything else gives 1, so
        /// ComEmissaoPropria(true) puts a 0 in the line.
        /// </summary>
        public int IndicadorEmitente => _emissaoPropria ? 0 : 1;
        public string CnpjCpf { get; protected set; }
        public string CodigoModeloDocumentoFiscal { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public long NumeroDocumentoFiscal { get; protected set; }
        public DateTime DataEmissaoDocumento { get; protected set; }
        public string ChaveEletronica { get; protected set; }

        private Registro53() { }
        /// <summary>
        /// Build passes the two flags first and then the seven properties, so the order here must
        /// match. The two bool parameters sit side by side and would swap without any compile
        /// error.
        /// </summary>
        private Registro53(bool saida, bool emissaoPropria, string cnpjcpf, string codigomodelodocumentofiscal, string serie, string subserie, long numerodocumentofiscal, DateTime dataemissaodocumento, string chaveeletronica)
        {
            this._saida = saida;
            this._emissaoPropria = emissaoPropria;
            this.CnpjCpf = cnpjcpf;
            this.CodigoModeloDocumentoFiscal = codigomodelodocumentofiscal;
            this.Serie = serie;
            this.Subserie = subserie;
            this.NumeroDocumentoFiscal = numerodocumentofiscal;
            this.DataEmissaoDocumento = dataemissaodocumento;
            this.ChaveEletronica = chaveeletronica;
        }
        public static Registro53 Criar() => new Registro53();

        /// <summary>
        /// Copies the flags through their fields rather than through TipoOperacao and
        /// IndicadorEmitente, so the new instance keeps the booleans and derives the same codes.
        /// </summary>
        protected Registro53 Build() => new Registro53(_saida, _emissaoPropria, CnpjCpf, CodigoModeloDocumentoFiscal, Serie, Subserie, this.NumeroDocumentoFiscal, DataEmissaoDocumento, this.ChaveEletronica);

        public Registro53 ComTipoOperacaoSaida(bool saida)
        {
            this._saida = saida;
            return Build();
        }
        public Registro53 ComEmissaoPropria(bool emissaoPropria)
        {
            this._emissaoPropria = emissaoPropria;
            return Build();
        }
        public Registro53 ComCnpjCpf(string cnpjcpf)
        {
            this.CnpjCpf = cnpjcpf;
            return Build();
        }
        public Registro53 ComCodigoModeloDocumentoFiscal(string codigomodelodocumentofiscal)
        {
            this.CodigoModeloDocumentoFiscal = codigomodelodocumentofiscal;
            return Build();
        }
        public Registro53 ComSerie(string serie)
        {
            this.Serie = serie;
            return Build();
        }
        public Registro53 ComSubserie(string subserie)
        {
            this.Subserie = subserie;
            return Build();
        }
        public Registro53 ComNumeroDocumentoFiscal(long numerodocumentofiscal)
        {
            this.NumeroDocumentoFiscal = numerodocumentofiscal;
            return Build();
        }
        public Registro53 ComDataEmissaoDocumento(DateTime dataemissaodocumento)
        {
            this.DataEmissaoDocumento = dataemissaodocumento;
            return Build();
        }
        public Registro53 ComChaveEletronica(string chaveeletronica)
        {
            this.ChaveEletronica = chaveeletronica;
            return Build();
        }
        /// <summary>
        /// Each flag-derived code is formatted with a count of 1. Counting Tipo's two characters
        /// and eight for a DDMMAAAA date, the counts add up to 256, and the trailing empty string
        /// with 165 carries no data.
        /// </summary>
        public string ObterLinha() => string.Empty
            + this.Tipo
            + this.TipoOperacao.FormatarNumerico(1)
            + this.IndicadorEmitente.FormatarNumerico(1)
            + this.CnpjCpf.FormatarAlfanumerico(14)
            + this.CodigoModeloDocumentoFiscal.FormatarAlfanumerico(2)
            + this.Serie.FormatarAlfanumerico(5)
            + this.Subserie.FormatarAlfanumerico(5)
            + this.NumeroDocumentoFiscal.FormatarNumerico(9)
            + this.DataEmissaoDocumento.FormatarDataDDMMAAAA()
            + this.ChaveEletronica.FormatarAlfanumerico(44)
            + "".FormatarAlfanumerico(165);

    }
}
