/*
 * Models the SOAP 1.2 Envelope: it declares the soap12 prefix, optional xsd and xsi attributes,
 * and the Body element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    [Serializable]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    [XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    public class Envelope
    {
        public Envelope()
        {
            // Registering the prefix makes XmlSerializer write elements of the SOAP 1.2 namespace
            // with soap12 instead of a default namespace declaration.
            this.xmlns.Add("soap12", "http://www.w3.org/2003/05/soap-envelope");
        }

        [XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2001/XMLSchema")]
        public string xsd { get; set; }

        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsi { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
        public Body soap12Body { get; set; }

        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
    }
}
