/*
 * Root of the web service list; each UF is written as a repeated UF element with no wrapping list
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Webservices
{
    [System.Serializable, XmlRoot(ElementName = "ServicoWeb")]
    public class ServicoWeb
    {
        [XmlElement("UF")]
        public List<UF> UFs { get; set; }
    }
}
