/*
 * Holds one record of type "1082" and renders it as a single delimited line. The record carries a
 * model, ECF and SAT serial numbers, a register number, a document number, an issue date and a
 * CF-e access key. The model is stored as text and mapped to a numeric code through
 * HelperModelo.ObterCodigo when read; the other values are emitted as set. Callers begin with
 * Criar, chain Com* methods that each return a fresh copy from Build, and finish with ObterLinha.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes { 
    public class Registro1082 : IRegistro {
        public string Tipo { get { return "1082"; } }
        private string _modelo;
        /// <summary>
        /// Computed on each read from the stored text, which is why Build copies _modelo and not
        /// this code.
        /// </summary>
        public int Modelo { get { return HelperModelo.ObterCodigo(this._modelo); } }
        public string NumeroSerieEcf { get; protected set; }
        public int NumeroCaixa { get; protected set; }
        public long Documento { get; protected set; }
        public DateTime Emissao { get; protected set; }
        public string NumeroSerieSat { get; protected set; }
        public string ChaveAcessoCfe { get; protected set; }

        private Registro1082() { }

        private Registro1082(string modelo, string numeroserieecf, int numerocaixa, long documento, DateTime emissao, string numeroseriesat, string chaveacessocfe)
        {
            this._modelo = modelo;
            this.NumeroSerieEcf = numeroserieecf;
            this.NumeroCaixa = numerocaixa;
            this.Documento = documento;
            this.Emissao = emissao;
            this.NumeroSerieSat = numeroseriesat;
            this.ChaveAcessoCfe = chaveacessocfe;
        }

        /// <summary>
        /// Every Com* method routes through here. A new property must be added both to the
        /// constructor and to this call, or chained setters will lose it.
        /// </summary>
        protected Registro1082 Build() { return new Registro1082(this._modelo, this.NumeroSerieEcf, this.NumeroCaixa, this.Documento, this.Emissao, this.NumeroSerieSat, this.ChaveAcessoCfe); }

        public static Registro1082 Criar() { return new Registro1082(); }

        /// <summary>
        /// Changes the current instance as well as returning a copy, so values set on one instance
        /// stay on it for any later chain started from that same object.
        /// </summary>
        public Registro1082 ComModelo(string modelo) { this._modelo = modelo;return this.Build(); }
        public Registro1082 ComNumeroSerieEcf(string numeroserieecf) { this.NumeroSerieEcf = numeroserieecf;return this.Build(); }
        public Registro1082 ComNumeroCaixa(int numerocaixa) { this.NumeroCaixa = numerocaixa;return this.Build(); }
        public Registro1082 ComDocumento(long documento) { this.Documento = documento;return this.Build(); }
        public Registro1082 ComEmissao(DateTime emissao) { this.Emissao = emissao;return this.Build(); }
        public Registro1082 ComNumeroSerieSat(string numeroseriesat) { this.NumeroSerieSat = numeroseriesat;return this.Build(); }
        public Registro1082 ComChaveAcessoCfe(string chaveacessocfe) { this.ChaveAcessoCfe = chaveacessocfe;return this.Build(); }
        /// <summary>
        /// Field order here defines the column order of the line. The issue date uses
        /// day/month/four-digit year, and the numeric fields pass 0 as the second argument.
        /// </summary>
        public string ObterLinha() { return
            Formatos.FormatarAlfanumerico(this.Tipo, 0) +
            Formatos.FormatarNumerico(this.Modelo, 0) + 
            Formatos.FormatarAlfanumerico(this.NumeroSerieEcf, 0) + 
            Formatos.FormatarNumerico(this.NumeroCaixa, 0) + 
            Formatos.FormatarNumerico(this.Documento, 0) + 
            Formatos.FormatarData(this.Emissao, "dd/MM/yyyy") + 
            Formatos.FormatarAlfanumerico(this.NumeroSerieSat, 0) + 
            Formatos.FormatarAlfanumerico(this.ChaveAcessoCfe, 0) +
            Formatos.Delimitador;
        }
    }
}
