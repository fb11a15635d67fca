/*
 * Holds xOrig, xDest, xRota and a list of Pass entries for XML, plus a comma-joined view of the
 * passages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    public class Fluxo
    {
        [XmlElement(ElementName = "xOrig")]
        public string xOrig { get; set; }

        [XmlElement(ElementName = "pass")]
        public List<Pass> pass { get; set; }

        [XmlElement(ElementName = "xDest")]
        public string xDest { get; set; }

        [XmlElement(ElementName = "xRota")]
        public string xRota { get; set; }

        [XmlIgnore]
        public string Passagem => string.Join(",", this.pass.ToListEmptyWhenNull().Select(x => x.xPass));
    }
}
