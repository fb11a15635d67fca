/*
 * Holds one record of type "1081" for a document and writes it as a single delimited line. The
 * document data are operation direction, number, party, model, issue date, series, sub-series,
 * issuer and access key. Two flags and the model string are kept in private fields and become
 * codes only when read: each flag becomes 0 or 1, and the model goes through
 * HelperModelo.ObterCodigo. Instances come from Criar and are filled through chained Com* methods,
 * each returning a new copy from Build, before ObterLinha is called.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes { 
    public class Registro1081 : IRegistro {
        public string Tipo { get { return "1081"; } }
        private bool _entrada;
        /// <summary>
        /// Inverts the flag. An entry (_entrada true) yields 0 and anything else yields 1,
        /// including an instance where ComEntrada was never called.
        /// </summary>
        public int Operacao { get { return !this._entrada ? 1 : 0; } }
        public long Documento { get; protected set; }
        public string ClienteFornecedor { get; protected set; }
        private string _modelo;
        /// <summary>
        /// Looked up on every read, so the line carries whatever the helper maps the stored text to
        /// when ObterLinha runs, not when ComModelo was called.
        /// </summary>
        public int Modelo { get { return HelperModelo.ObterCodigo(this._modelo); } }
        public DateTime DataEmissao { get; protected set; }
        public string Serie { get; protected set; }
        public string SubSerie { get; protected set; }
        private bool _emissaoPropria;
        /// <summary>
        /// Same inversion as Operacao: own issue gives 0, otherwise 1.
        /// </summary>
        public int Emitente { get { return !this._emissaoPropria ? 1 : 0; } }
        public string      ChaveAcesso        { get; protected set; }

        private Registro1081() { }

        private Registro1081(bool entrada, long documento, string clientefornecedor, string modelo, DateTime dataemissao, string serie, string subserie, bool emissaoPropria, string chaveacesso)
        {
            this._entrada = entrada;
            this.Documento = documento;
            this.ClienteFornecedor = clientefornecedor;
            this._modelo = modelo;
            this.DataEmissao = dataemissao;
            this.Serie = serie;
            this.SubSerie = subserie;
            this._emissaoPropria = emissaoPropria;
            this.ChaveAcesso = chaveacesso;
        }

        public static Registro1081 Criar() { return new Registro1081(); }

        /// <summary>
        /// Passes the private flags and the raw model text rather than the derived codes, so the
        /// copy recomputes Operacao, Modelo and Emitente itself.
        /// </summary>
        protected Registro1081 Build() { return new Registro1081(this._entrada, this.Documento, this.ClienteFornecedor, this._modelo, this.DataEmissao, this.Serie, this.SubSerie, this._emissaoPropria, this.ChaveAcesso); }

        public Registro1081 ComEntrada(bool entrada) { this._entrada = entrada;return this.Build(); }
        public Registro1081 ComDocumento(long documento) { this.Documento = documento;return this.Build(); }
        public Registro1081 ComClienteFornecedor(string clientefornecedor) { this.ClienteFornecedor = clientefornecedor;return this.Build(); }
        public Registro1081 ComModelo(string modelo) { this._modelo = modelo;return this.Build(); }
        public Registro1081 ComDataEmissao(DateTime dataemissao) { this.DataEmissao = dataemissao;return this.Build(); }
        public Registro1081 ComSerie(string serie) { this.Serie = serie;return this.Build(); }
        public Registro1081 ComSubSerie(string subserie) { this.SubSerie = subserie;return this.Build(); }
        public Registro1081 ComEmissaoPropria(bool emissaoPropria) { this._emissaoPropria = emissaoPropria;return this.Build(); }
        public Registro1081 ComChaveAcesso(string chaveacesso) { this.ChaveAcesso = chaveacesso;return this.Build(); }
        /// <summary>
        /// Emits the derived codes for operation, model and issuer instead of the raw fields. The
        /// issue date uses the day/month/four-digit-year pattern, and every numeric field passes 0
        /// as the second argument.
        /// </summary>
        public string ObterLinha() { return 
            Formatos.FormatarAlfanumerico(this.Tipo, 0) +
            Formatos.FormatarNumerico(this.Operacao, 0) + 
            Formatos.FormatarNumerico(this.Documento, 0) + 
            Formatos.FormatarAlfanumerico(this.ClienteFornecedor, 0) + 
            Formatos.FormatarNumerico(this.Modelo, 0) + 
            Formatos.FormatarData(this.DataEmissao, "dd/MM/yyyy") + 
            Formatos.FormatarAlfanumerico(this.Serie, 0) + 
            Formatos.FormatarAlfanumerico(this.SubSerie, 0) + 
            Formatos.FormatarNumerico(this.Emitente, 0) + 
            Formatos.FormatarAlfanumerico(this.ChaveAcesso, 0) +
            Formatos.Delimitador;
        }
    }
}
