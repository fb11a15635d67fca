using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// Answer of the MF-e to an NFC-e request: the device's reply line, fields split by '|'.
    /// </summary>
    public class RespostaMfe
    {
        [XmlElement("retorno")]
        public string Retorno { get; set; }
    }
}
