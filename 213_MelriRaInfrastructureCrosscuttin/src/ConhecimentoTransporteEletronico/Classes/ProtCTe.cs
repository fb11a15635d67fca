/*
 * Protocol wrapper around infProt. The constructor creates an empty InfProt, so a new or
 * deserialized instance has a non-null InfProt unless it is cleared explicitly.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    public class ProtCTe : AtributoVersao
    {
        public ProtCTe()
        {
            InfProt = new InfProt();
        }

        [XmlElement(ElementName = "infProt")]
        public InfProt InfProt { get; set; }
    }
}
