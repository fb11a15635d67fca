/*
 * Invoice data for a stock receipt. The numeric invoice number and the date are turned into text,
 * and the operation type is fixed by the constructor. Both CNPJs pass through unchanged.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class NotaFiscalEntradaMedicamento
    {
        public NotaFiscalEntradaMedicamento()
        {
        }

        public NotaFiscalEntradaMedicamento(long numeroNotaFiscal, DateTime dataNotaFiscal, string cnpjOrigem, string cnpjDestino)
        {
            // long.ToString writes plain digits without separators or padding, so 1234 becomes
            // "1234".
            NumeroNotaFiscal = numeroNotaFiscal.ToString();
            TipoOperacaoNotaFiscal = "1"; //Entrada
            // The date becomes yyyy-MM-dd text, which drops its time of day.
            DataNotaFiscal = dataNotaFiscal.ToString("yyyy-MM-dd");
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
