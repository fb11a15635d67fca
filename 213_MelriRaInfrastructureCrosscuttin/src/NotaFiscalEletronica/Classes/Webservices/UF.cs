/*
 * Describes one UF by its CodigoIBGE, Nome and Sigla attributes. Separate Ambiente entries hold
 * the service addresses for Homologacao and Producao.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Webservices
{
    public class UF
    {
        [XmlAttribute(AttributeName = "CodigoIBGE")]
        public int CodigoIBGE { get; set; }

        [XmlAttribute(AttributeName = "Nome")]
        public string Nome { get; set; }

        [XmlAttribute(AttributeName = "Sigla")]
        public string Sigla { get; set; }

        [XmlElement("Homologacao")]
        public Ambiente Homologacao { get; set; }

        [XmlElement("Producao")]
        public Ambiente Producao { get; set; }
    }
}
