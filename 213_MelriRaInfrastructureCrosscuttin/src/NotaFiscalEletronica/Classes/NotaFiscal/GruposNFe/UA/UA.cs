/*
 * Serializes the returned-goods tax group. pDevol and the nested IPI group's vIPIDevol are
 * decimals written through string twins as invariant two-decimal text, and they are parsed back
 * with only a decimal point allowed.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UA
{
	public class ImpostoDevol
    {
		/// <summary>
		/// Percentual de mercadorias devolvidas.
		/// </summary>
		[XmlIgnore]
		public decimal pDevol { get; set; }
		[XmlElement(ElementName = "pDevol")]
		public string stringPDevol
		{
			// There is no zero check here, so 0 is still emitted as "0.00"; 12.5 becomes "12.50".
			get { return pDevol.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { pDevol = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// IPI devolvido.
		/// </summary>
		[XmlElement(ElementName = "IPI")]
		public IPIDevol IPI { get; set; }
	}

	/// <summary>
	/// An instance always writes vIPIDevol, even as "0.00"; leaving ImpostoDevol.IPI null is the
	/// way to omit the group.
	/// </summary>
	public class IPIDevol
	{
		/// <summary>
		/// Valor do IPI devolvido.
		/// </summary>
		[XmlIgnore]
		public decimal vIPIDevol { get; set; }
		[XmlElement(ElementName = "vIPIDevol")]
		public string stringVIPIDevol
		{
			get { return vIPIDevol.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vIPIDevol = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}
	}
}
