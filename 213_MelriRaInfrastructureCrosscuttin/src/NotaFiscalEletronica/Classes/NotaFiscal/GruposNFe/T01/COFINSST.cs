/*
 * Maps a COFINS substitution group to XML. Each amount is held as a decimal that the serializer
 * ignores, and a paired string property carries the element name. That string property formats the
 * value with invariant culture when writing and parses it back when reading. Every amount except
 * vCOFINS is emitted only when nonzero, and indSomaCOFINSST is written directly as an integer.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01
{
	public class COFINSST
    {
		/// <summary>
		/// Valor da base de cálculo da COFINS.
		/// </summary>
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement(ElementName = "vBC")]
		public string stringVBC
		{
			get
			{
				// A zero amount returns null, which makes the XmlSerializer leave the vBC element
				// out; 1234.5 is written as "1234.50".
				if (vBC != 0)
					return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			// AllowDecimalPoint alone accepts only digits and a dot, so "10.5" reads as 10.5 while
			// "-1", " 1" or "1,000.00" throw FormatException.
			set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota da COFINS.
		/// </summary>
		[XmlIgnore]
		public decimal pCOFINS { get; set; }
		[XmlElement(ElementName = "pCOFINS")]
		public string stringPCOFINS
		{
			get
			{
				if (pCOFINS != 0)
					return pCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { pCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Quantidade vendida da COFINS.
		/// </summary>
		[XmlIgnore]
		public decimal qBCProd { get; set; }
		[XmlElement(ElementName = "qBCProd")]
		public string stringQBCProd
		{
			get
			{
				// Quantities use four decimals, so 2.5 becomes "2.5000", against two decimals for
				// money and rates.
				if (qBCProd != 0)
					return qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { qBCProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor da alíquota da COFINS.
		/// </summary>
		[XmlIgnore]
		public decimal vAliqProd { get; set; }
		[XmlElement(ElementName = "vAliqProd")]
		public string stringVAliqProd
		{
			get
			{
				if (vAliqProd != 0)
					return vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vAliqProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor da COFINS.
		/// </summary>
		[XmlIgnore]
		public decimal vCOFINS { get; set; }
		[XmlElement(ElementName = "vCOFINS")]
		public string stringVCOFINS
		{
			// Unlike the other amounts, vCOFINS has no zero check, so "0.00" is always emitted.
			get { return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Indica se o valor da COFINS ST compõe o valor total da NF-e.
		/// </summary>
		[XmlElement(ElementName = "indSomaCOFINSST")]
		public int indSomaCOFINSST { get; set; }
	}
}
