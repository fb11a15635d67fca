/*
 * Holds one result of an NFS-e batch query and normalizes the raw strings it receives. Dates are
 * converted through HelperDate. The note number loses leading zeros when it parses as an int. The
 * sent and response XML are read from the file paths it is given.
 */
using System;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    using File = System.IO.File;

    public class RetornoConsultaLote
    {
        public RetornoConsultaLote(string protocolo, string cnpj, string inscricaoMunicipal, string serieRps, string numeroRps, string numeroNfSe, string dataEmissao, string codigoVerificacao, string situacao, string dataCancelamento, string chaveCancelamento, string tipo, string motivo, string xml, string dataAutorizacao, string xmlEnvio, string xmlResposta, string arquivoTx2)
        {
            Protocolo = protocolo;
            Cnpj = cnpj;
            InscricaoMunicipal = inscricaoMunicipal;
            SerieRps = serieRps;
            NumeroRps = numeroRps;
            int intNumeroNfSe;
            // Example: "000123" parses to 123 and is stored as "123". Inputs such as "0",
            // non-numeric text, or a number beyond int range leave intNumeroNfSe at 0, so the
            // original string is kept.
            int.TryParse(numeroNfSe, out intNumeroNfSe);
            NumeroNFSe = intNumeroNfSe == 0 ? numeroNfSe : intNumeroNfSe.ToString();
            DataEmissao = HelperDate.TryToDateTime(dataEmissao);
            CodigoVerificacao = string.IsNullOrWhiteSpace(codigoVerificacao) ? "Sem código de verificação" : codigoVerificacao;
            Situacao = situacao;
            DataCancelamento = HelperDate.TryToDateTime(dataCancelamento);
            ChaveCancelamento = chaveCancelamento;
            Tipo = tipo;
            Motivo = motivo;
            // Pipe characters are stripped from the XML, and a null xml stays null.
            Xml = xml?.Replace("|", "");
            DataAutorizacao = HelperDate.TryToDateTime(dataAutorizacao);
            // xmlEnvio and xmlResposta are file paths, and a missing file throws here. The
            // response file is decoded as ISO-8859-1, while the sent file uses ReadAllText's
            // default encoding detection.
            XmlEnvio = File.ReadAllText(xmlEnvio);
            XmlResposta = File.ReadAllText(xmlResposta, Encoding.GetEncoding("ISO-8859-1"));
            ArquivoTx2 = arquivoTx2;
        }

        public string Protocolo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string SerieRps { get; set; }
        public string NumeroRps { get; set; }
        public string NumeroNFSe { get; set; }
        public DateTime DataEmissao { get; set; }
        public string CodigoVerificacao { get; set; }
        public string Situacao { get; set; }
        public DateTime DataCancelamento { get; set; }
        public string ChaveCancelamento { get; set; }
        public string Tipo { get; set; }
        public string Motivo { get; set; }
        public string Xml { get; set; }
        public DateTime DataAutorizacao { get; set; }
        public string XmlEnvio { get; set; }
        public string XmlResposta { get; set; }
        public string ArquivoTx2 { get; set; }
    }
}
