/*
 * Model of a receipt cancellation. Without an XmlRoot attribute, XmlSerializer names the root
 * after the class, CFeCanc, while the body still serializes as infCFe next to an XML-DSig
 * Signature. The two-argument constructor builds the body for a layout version and MFE flag, and
 * ToXml serializes through HelperXml.GerarArquivo.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico

{
    public class CFeCanc
    {
        public CFeCanc()
        {
        }

        public CFeCanc(VersaoLayoutXml versao, bool isMfe)
        {
            InfCfeCanc = new InfCfeCanc(versao, isMfe);
        }

        [XmlElement(ElementName = "infCFe")]
        public InfCfeCanc InfCfeCanc { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public string ToXml()
        {
            return HelperXml.GerarArquivo(this);
        }
    }
}
