/*
 * Maps the quantity-based PIS group. CST, qBCProd, vAliqProd and vPIS are always written, even
 * when zero. CST is padded to two digits, qBCProd and vAliqProd use four decimals and vPIS uses
 * two, all in invariant culture.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;

public class PISQtde
{
	[System.Xml.Serialization.XmlElement(ElementName = "CST")]
	public string stringCST
	{
		get
		{
			return CST.ToString().PadLeft(2, '0');
		}
		set
		{
			CST = int.Parse(value);
		}
	}

	/// <summary>
	/// A qBCProd of 3 is written as 3.0000. The setter rejects signs, spaces and thousands
	/// separators.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
	public string stringQBCProd
	{
		get
		{
			return qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			qBCProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "vAliqProd")]
	public string stringVAliqProd
	{
		get
		{
			return vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			vAliqProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
	public string stringVPIS
	{
		get
		{
			return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	/// <summary>
	/// These are the typed backing values. XmlIgnore leaves the string wrappers above as the only
	/// source of these elements.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public int CST
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal qBCProd
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal vAliqProd
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal vPIS
	{
		get;
		set;
	}
}
