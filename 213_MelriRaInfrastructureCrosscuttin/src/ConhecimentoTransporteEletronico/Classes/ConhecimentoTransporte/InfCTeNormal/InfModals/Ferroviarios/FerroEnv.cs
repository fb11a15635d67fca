/*
 * Describes a railway involved in the traffic: CNPJ, cInt, IE, name and an enderFerro address of
 * type EnderBase. Each string is written as given, and a null one leaves its element out.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Ferroviarios
{
    public class FerroEnv
    {
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "cInt")]
        public string cInt { get; set; }

        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "enderFerro")]
        public EnderBase EnderFerro { get; set; }
    }
}
