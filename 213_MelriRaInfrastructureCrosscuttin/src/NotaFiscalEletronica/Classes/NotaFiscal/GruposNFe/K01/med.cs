/*
 * Maps one group of an item to XML. The typed values (decimal qLote, DateTime dFab and dVal,
 * decimal vPMC, and the xMotivoIsencao text) are kept in XmlIgnore properties and exposed through
 * string wrappers. A wrapper that returns null makes XmlSerializer omit its element, which is how
 * unset quantities and dates are left out.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;

public class med
{
	/// <summary>
	/// DateTime.MinValue is the unset marker that the date getters test for, so a new instance
	/// writes neither dFab nor dVal.
	/// </summary>
	public med()
	{
		dFab = System.DateTime.MinValue;
		dVal = System.DateTime.MinValue;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "cProdANVISA")]
	public string cProdANVISA
	{
		get;
		set;
	}

	/// <summary>
	/// The value is written only when GerarInformacaoNT2018005 returns true and the value is
	/// non-empty. The setter stores it either way.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "xMotivoIsencao")]
	public string stringxMotivoIsencao
	{
		get
		{
			if (Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005() && !string.IsNullOrEmpty(xMotivoIsencao))
			{
				return xMotivoIsencao;
			}
			return null;
		}
		set
		{
			xMotivoIsencao = value;
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "nLote")]
	public string nLote
	{
		get;
		set;
	}

	/// <summary>
	/// Zero or negative quantities are omitted. Other values use three decimals in invariant
	/// culture, so 10 becomes 10.000.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "qLote")]
	public string stringQLote
	{
		get
		{
			if (!(qLote > 0m))
			{
				return null;
			}
			return qLote.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			qLote = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	/// <summary>
	/// The getter writes year, month and day separated by dashes. The setter hands the text and the
	/// '-' separator to FormatoDataHora.FormatarData. dVal below follows the same pattern.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "dFab")]
	public string stringDFab
	{
		get
		{
			if (!(dFab != System.DateTime.MinValue))
			{
				return null;
			}
			return dFab.ToString("yyyy-MM-dd");
		}
		set
		{
			dFab = DFe.Util.FormatoDataHora.FormatarData(value, '-');
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "dVal")]
	public string stringDVal
	{
		get
		{
			if (!(dVal != System.DateTime.MinValue))
			{
				return null;
			}
			return dVal.ToString("yyyy-MM-dd");
		}
		set
		{
			dVal = DFe.Util.FormatoDataHora.FormatarData(value, '-');
		}
	}

	/// <summary>
	/// There is no zero check here, so vPMC is always written, with 0 as 0.00.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "vPMC")]
	public string stringVPMC
	{
		get
		{
			return vPMC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		}
		set
		{
			vPMC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
		}
	}

	[System.Xml.Serialization.XmlIgnore]
	public string xMotivoIsencao
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal qLote
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public System.DateTime dFab
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public System.DateTime dVal
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public decimal vPMC
	{
		get;
		set;
	}
}
