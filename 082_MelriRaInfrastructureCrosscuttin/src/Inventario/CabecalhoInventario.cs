/*
 * Holds the header of an inventory message as XML-serializable strings: issuer CNPJ, transmitter
 * CPF and a single date. The parameterless constructor lets XmlSerializer create it, and the other
 * one formats the date.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class CabecalhoInventario
    {
        public CabecalhoInventario()
        {
        }

        public CabecalhoInventario(string cnpjEmissor, string cpfTransmissor, DateTime data)
        {
            CnpjEmissor = cnpjEmissor;
            CpfTransmissor = cpfTransmissor;
            // The date is stored as yyyy-MM-dd text, so its time of day is dropped.
            Data = data.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "cnpjEmissor")]
        public string CnpjEmissor { get; set; }
        [XmlElement(ElementName = "cpfTransmissor")]
        public string CpfTransmissor { get; set; }
        [XmlElement(ElementName = "data")]
        public string Data { get; set; }
    }
}
