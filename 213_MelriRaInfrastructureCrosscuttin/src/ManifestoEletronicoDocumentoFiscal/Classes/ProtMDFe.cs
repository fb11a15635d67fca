/*
 * Wraps the infProt block of a protocol. The constructor creates an empty InfProt, so InfProt
 * stays non-null even when parsed XML lacks that element.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    public class ProtMDFe : AtributoVersao
    {
        public ProtMDFe()
        {
            InfProt = new InfProt();
        }

        [XmlElement(ElementName = "infProt")]
        public InfProt InfProt { get; set; }
    }
}
