/*
 * Builds the type 54 record, five values plus the type code, and renders it as one line. Criar
 * starts a blank instance, and each Com call assigns its value to the receiver before returning a
 * fresh copy made by Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro54 : IRegistro
    {
        private Registro54() { }
        /// <summary>
        /// Parameters follow the order in which Build passes them. The two strings come first, so
        /// swapping them would still compile.
        /// </summary>
        private Registro54(string modelodocumento, string numeroserieecf, int numerosequencialecf, long numerodocumentofiscal, DateTime dataemissao)
        {
            this.ModeloDocumento = modelodocumento;
            this.NumeroSerieEcf = numeroserieecf;
            this.NumeroSequencialEcf = numerosequencialecf;
            this.NumeroDocumentoFiscal = numerodocumentofiscal;
            this.DataEmissao = dataemissao;
        }

        public string Tipo => "54";
        public string ModeloDocumento { get; protected set; }
        public string NumeroSerieEcf { get; protected set; }
        /// <summary>
        /// Held as int but written by FormatarNumerico with a count of 3; nothing here limits the
        /// value to fit that count.
        /// </summary>
        public int NumeroSequencialEcf { get; protected set; }
        public long NumeroDocumentoFiscal { get; protected set; }
        /// <summary>
        /// If never set, this stays at DateTime's default, which ObterLinha still formats.
        /// </summary>
        public DateTime DataEmissao { get; protected set; }
        public static Registro54 Criar() => new Registro54();
        protected Registro54 Build() => new Registro54(this.ModeloDocumento, this.NumeroSerieEcf, this.NumeroSequencialEcf, this.NumeroDocumentoFiscal, this.DataEmissao);
        public Registro54 ComModeloDocumento(string modelodocumento)
        {
            this.ModeloDocumento = modelodocumento;
            return Build();
        }
        public Registro54 ComNumeroSerieEcf(string numeroserieecf)
        {
            this.NumeroSerieEcf = numeroserieecf;
            return Build();
        }
        public Registro54 ComNumeroSequencialEcf(int numerosequencialecf)
        {
            this.NumeroSequencialEcf = numerosequencialecf;
            return Build();
        }
        public Registro54 ComNumeroDocumentoFiscal(long numerodocumentofiscal)
        {
            this.NumeroDocumentoFiscal = numerodocumentofiscal;
            return Build();
        }
        public Registro54 ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;
            return Build();
        }

        /// <summary>
        /// With Tipo's two characters and eight for a DDMMAAAA date, the counts add up to 256. The
        /// closing 207 is formatted from an empty string and carries no data.
        /// </summary>
        public string ObterLinha() => string.Empty
            + Tipo
            + ModeloDocumento.FormatarAlfanumerico(2)
            + NumeroSerieEcf.FormatarAlfanumerico(25)
            + NumeroSequencialEcf.FormatarNumerico(3)
            + NumeroDocumentoFiscal.FormatarNumerico(9)
            + DataEmissao.FormatarDataDDMMAAAA()
            + "".FormatarAlfanumerico(207);

    }
}
