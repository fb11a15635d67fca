/*
 * Holds a CNPJ and a CPF element for XmlSerializer. Each is omitted while null, and nothing stops
 * both from being set.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50
{
    public class AutXml
    {
        [System.Xml.Serialization.XmlElement(ElementName = "CNPJ")]
        public string CNPJ { set; get; }

        [System.Xml.Serialization.XmlElement(ElementName = "CPF")]
        public string CPF { set; get; }
    }
}
