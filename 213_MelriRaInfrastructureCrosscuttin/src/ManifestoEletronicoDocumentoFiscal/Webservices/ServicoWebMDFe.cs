/*
 * An XML-serializable catalogue of MDF-e webservices. The root ServicoWebMDFe holds one UFMDFe for
 * each UFMDFe element. Each state carries its IBGE code, name and abbreviation as attributes, plus
 * a homologation and a production AmbienteMDFe.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Webservices
{
    [Serializable]
    [XmlRoot(ElementName = "ServicoWebMDFe")]
    public class ServicoWebMDFe
    {
        [XmlElement("UFMDFe")]
        public List<UFMDFe> UFs { get; set; }
    }

    public class UFMDFe
    {
        [XmlAttribute(AttributeName = "CodigoIBGE")]
        public int CodigoIBGE { get; set; }

        [XmlAttribute(AttributeName = "Nome")]
        public string Nome { get; set; }

        [XmlAttribute(AttributeName = "Sigla")]
        public string Sigla { get; set; }

        [XmlElement("Homologacao")]
        public AmbienteMDFe Homologacao { get; set; }

        [XmlElement("Producao")]
        public AmbienteMDFe Producao { get; set; }
    }
}
