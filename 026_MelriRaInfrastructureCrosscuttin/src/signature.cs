using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting
{
    /// <summary>
    /// The XML digital signature (xmldsig) of a document, as SignedXml writes it: what was signed,
    /// the signature value and the signer's certificate. It is read back from the signed XML and
    /// attached to the document, so that the document is written with its signature. The parts are
    /// nested so that their names don't hide the framework's signing classes.
    /// </summary>
    [XmlRoot(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class signature
    {
        [XmlElement(ElementName = "SignedInfo")]
        public Informacao SignedInfo { get; set; }

        [XmlElement(ElementName = "SignatureValue")]
        public string SignatureValue { get; set; }

        [XmlElement(ElementName = "KeyInfo")]
        public Chave KeyInfo { get; set; }

        public class Informacao
        {
            [XmlElement(ElementName = "CanonicalizationMethod")]
            public Algoritmo CanonicalizationMethod { get; set; }

            [XmlElement(ElementName = "SignatureMethod")]
            public Algoritmo SignatureMethod { get; set; }

            [XmlElement(ElementName = "Reference")]
            public Referencia Reference { get; set; }
        }

        public class Referencia
        {
            [XmlAttribute(AttributeName = "URI")]
            public string URI { get; set; }

            [XmlArray(ElementName = "Transforms")]
            [XmlArrayItem(ElementName = "Transform")]
            public List<Algoritmo> Transforms { get; set; }

            [XmlElement(ElementName = "DigestMethod")]
            public Algoritmo DigestMethod { get; set; }

            [XmlElement(ElementName = "DigestValue")]
            public string DigestValue { get; set; }
        }

        /// <summary>
        /// An element that names the algorithm it stands for.
        /// </summary>
        public class Algoritmo
        {
            [XmlAttribute(AttributeName = "Algorithm")]
            public string Algorithm { get; set; }
        }

        public class Chave
        {
            [XmlElement(ElementName = "X509Data")]
            public Certificado X509Data { get; set; }
        }

        public class Certificado
        {
            [XmlElement(ElementName = "X509Certificate")]
            public string X509Certificate { get; set; }
        }
    }
}
