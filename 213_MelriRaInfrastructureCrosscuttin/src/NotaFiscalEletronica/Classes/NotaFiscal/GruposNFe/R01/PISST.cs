using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01
{
	/// <summary>
	/// Every amount is omitted when zero, including vPIS, unlike vCOFINS in COFINSST, which is
	/// always written.
	/// </summary>
	public class PISST
    {
		/// <summary>
		/// Valor da base de cálculo do PIS.
		/// </summary>
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement(ElementName = "vBC")]
		public string stringVBC
		{
			get
			{
				if (vBC != 0)
					return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota do PIS (em percentual).
		/// </summary>
		[XmlIgnore]
		public decimal pPIS { get; set; }
		[XmlElement(ElementName = "pPIS")]
		public string stringPPIS
		{
			get
			{
				if (pPIS != 0)
					return pPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { pPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Quantidade vendida.
		/// </summary>
		[XmlIgnore]
		public decimal qBCProd { get; set; }
		[XmlElement(ElementName = "qBCProd")]
		public string stringQBCProd
		{
			get
			{
				// Quantity and per-unit rate use four decimals, so 3 becomes "3.0000"; the
				// monetary values use two.
				if (qBCProd != 0)
					return qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { qBCProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota do PIS quando ele for cobrado por unidade.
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
		/// Valor do PIS conforme as alíquotas informadas anteriormente.
		/// </summary>
		[XmlIgnore]
		public decimal vPIS { get; set; }
		[XmlElement(ElementName = "vPIS")]
		public string stringVPIS
		{
			get
			{
				if (vPIS != 0)
					return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Indica se o valor do PIS compõe o valor total da NF-e.
		/// </summary>
		[XmlElement(ElementName = "indSomaPISST")]
		public int indSomaPISST { get; set; }
	}
}
