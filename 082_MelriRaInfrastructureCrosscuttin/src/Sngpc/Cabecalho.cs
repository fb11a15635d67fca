/*
 * Header of an SNGPC message carrying the issuer CNPJ, the transmitter CPF and a reporting period.
 * MensagemSNGPC builds it from its own constructor arguments.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class Cabecalho
    {
        public Cabecalho()
        {
        }

        public Cabecalho(string cnpjEmissor, string cpfTransmissor, DateTime dataInicio, DateTime dataFim)
        {
            CnpjEmissor = cnpjEmissor;
            CpfTransmissor = cpfTransmissor;
            // Both bounds become yyyy-MM-dd text, so their time parts are dropped, and their order
            // is not checked here.
            DataInicio = dataInicio.ToString("yyyy-MM-dd");
            DataFim = dataFim.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "cnpjEmissor")]
        public string CnpjEmissor { get; set; }
        [XmlElement(ElementName = "cpfTransmissor")]
        public string CpfTransmissor { get; set; }
        [XmlElement(ElementName = "dataInicio")]
        public string DataInicio { get; set; }
        [XmlElement(ElementName = "dataFim")]
        public string DataFim { get; set; }
    }
}
