/*
 * Insurance data for the multimodal mode: SegMultiModal wraps one InfSeg plus two reference
 * strings, each written as a plain element and left out when null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfModals.Multimodals
{
	public class InfSeg
	{
		[XmlElement(ElementName = "xSeg")]
		public string xSeg { get; set; }

		[XmlElement(ElementName = "CNPJ")]
		public string CNPJ { get; set; }
	}

	public class SegMultiModal
	{
		[XmlElement(ElementName = "infSeg")]
		public InfSeg InfSeg { get; set; }

		[XmlElement(ElementName = "nApol")]
		public string nApol { get; set; }

		[XmlElement(ElementName = "nAver")]
		public string nAver { get; set; }
	}
}
