/*
 * Holds one item of the document for XmlSerializer: an nItem attribute plus prod, imposto,
 * impostoDevol, infAdProd, vItem and DFeReferenciado elements. The constructor creates Prod,
 * DfeReferenciado and Imposto, so callers can fill their fields without null checks. ImpostoDevol
 * stays null, and is omitted, until it is assigned.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;

public class Det
{
	public Det()
	{
		Prod = new MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.Prod();
		DfeReferenciado = new MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC.DfeReferenciado();
		Imposto = new MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01.Imposto();
	}

	[System.Xml.Serialization.XmlAttribute(AttributeName = "nItem")]
	public int nItem
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "prod")]
	public MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.Prod Prod
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "imposto")]
	public MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01.Imposto Imposto
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "impostoDevol")]
	public MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UA.ImpostoDevol ImpostoDevol
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "infAdProd")]
	public string infAdProd
	{
		get;
		set;
	}

	/// <summary>
	/// Zero means absent and returns null. Other values are written with two decimals in invariant
	/// culture, so 12.5 becomes 12.50. The setter allows only digits and a dot, so a sign, spaces
	/// or thousands separators make decimal.Parse throw.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "vItem")]
	public string stringvItem
	{
		get
		{
			if (!(vItem == 0m))
			{
				return vItem.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
			}
			return null;
		}
		set
		{
			vItem = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	/// <summary>
	/// The constructor creates this object, so it is written as an element unless it is set back to
	/// null.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "DFeReferenciado")]
	public MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC.DfeReferenciado DfeReferenciado
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal vItem
	{
		get;
		set;
	}
}
