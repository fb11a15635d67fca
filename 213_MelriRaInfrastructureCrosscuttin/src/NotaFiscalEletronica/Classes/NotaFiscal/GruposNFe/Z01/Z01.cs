/*
 * Holds two small XML groups: ObsFisco writes xCampo as an attribute and xTexto as a child
 * element, while ProcRef writes nProc and indProc as elements.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01
{
	public class ObsFisco
	{
		[XmlAttribute(AttributeName = "xCampo")]
		public string xCampo { get; set; }
		[XmlElement(ElementName = "xTexto")]
		public string xTexto { get; set; }
	}

	public class ProcRef
	{
		[XmlElement(ElementName = "nProc")]
		public string nProc { get; set; }
		[XmlElement(ElementName = "indProc")]
		public int indProc { get; set; }
	}
}
