/*
 * Gathers every docZip element of a distribution batch into one list, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    public class LoteDistDFeInt
    {
		[XmlElement(ElementName = "docZip")]
		public List<DocZip> docZip { get; set; }
	}
}
