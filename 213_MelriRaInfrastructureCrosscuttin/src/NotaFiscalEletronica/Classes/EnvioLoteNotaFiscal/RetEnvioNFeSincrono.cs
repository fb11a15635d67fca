/*
 * Reads an XML reply to an NF-e batch submission into one flat set of properties, whichever of two
 * response shapes arrives. LerArquivoRetorno picks the shape by a text search, deserializes it
 * with StringXmlToObject and passes the fields to SetarPropriedades, which overwrites all five
 * properties together. The two name helpers build file names from a batch id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using RetConsReciNFe = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal.RetConsReciNFe;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal
{
    using System;

    public class RetEnvioNFeSincrono
    {
        public void LerArquivoRetorno(string arquivoXml)
        {
            // This is a plain substring test on the raw text, so any content holding
            // "retConsReciNFe" takes this branch and everything else is parsed as RetEnviNFe. A
            // null argument throws here, before any parsing.
            if (arquivoXml.Contains("retConsReciNFe"))
            {
                var consulta = (RetConsReciNFe)arquivoXml.StringXmlToObject(typeof(RetConsReciNFe));
                SetarPropriedades(
                    consulta.cStat,
                    consulta.xMotivo,
                    consulta.dhRecbto,
                    consulta.ProtNFe,
                    consulta.nRec
                );
            }
            else
            {
                var envio = (RetEnviNFe)arquivoXml.StringXmlToObject(typeof(RetEnviNFe));
                // When infRec is absent the receipt number falls back to 0, the same value
                // SetarPropriedades uses as its default.
                SetarPropriedades(
                    envio.cStat,
                    envio.xMotivo,
                    envio.dhRecbto,
                    envio.protNFe,
                    envio.infRec?.nRec ?? 0
                );
            }
        }

        private void SetarPropriedades(int codigoStatus, string motivo, DateTime dataHoraRecebimento, List<ProtNFe> protocolosNFe, long numeroRecibo = 0)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            DataHoraRecebimento = dataHoraRecebimento;
            ProtocolosNFe = protocolosNFe;
            NumeroRecibo = numeroRecibo;
        }

        /// <summary>
        /// For example, idLote "123" gives "123-rec.xml", and the error variant below gives
        /// "123-rec.err".
        /// </summary>
        public string ObterNomeDoArquivo(string idLote)
        {
            return $"{idLote}-rec.xml";
        }

        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return $"{idLote}-rec.err";
        }

        public int CodigoStatus { get; set; }
        public string Motivo { get; set; }
        public DateTime DataHoraRecebimento { get; set; }
        public long NumeroRecibo { get; set; }
        public List<ProtNFe> ProtocolosNFe { get; set; }
    }
}
