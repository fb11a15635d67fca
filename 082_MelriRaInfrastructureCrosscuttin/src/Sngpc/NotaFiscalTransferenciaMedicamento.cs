/*
 * Invoice data for an outgoing transfer, used inside SaidaMedicamentoTransferencia. It has the
 * same shape as NotaFiscalEntradaMedicamento, but the constructor sets the operation type to "2".
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class NotaFiscalTransferenciaMedicamento
    {
        public NotaFiscalTransferenciaMedicamento()
        {
        }

        public NotaFiscalTransferenciaMedicamento(long numeroNotaFiscal, DateTime dataNotaFiscal, string cnpjOrigem, string cnpjDestino)
        {
            // The number is written as plain digits, so 98765 becomes "98765", and the date below
            // is formatted as yyyy-MM-dd without its time.
            NumeroNotaFiscal = numeroNotaFiscal.ToString();
            TipoOperacaoNotaFiscal = "2"; //Saida
            DataNotaFiscal = dataNotaFiscal.ToString("yyyy-MM-dd");
            // The origin and destination CNPJs are stored exactly as passed; no formatting or
            // check happens here.
            CnpjOrigem = cnpjOrigem;
            CnpjDestino = cnpjDestino;
        }

        [XmlElement(ElementName = "numeroNotaFiscal")]
        public string NumeroNotaFiscal { get; set; }
        [XmlElement(ElementName = "tipoOperacaoNotaFiscal")]
        public string TipoOperacaoNotaFiscal { get; set; }
        [XmlElement(ElementName = "dataNotaFiscal")]
        public string DataNotaFiscal { get; set; }
        [XmlElement(ElementName = "cnpjOrigem")]
        public string CnpjOrigem { get; set; }
        [XmlElement(ElementName = "cnpjDestino")]
        public string CnpjDestino { get; set; }
    }
}
