/*
 * Maps an address group to XML the way Retirada does. The getters of xNome, CEP, cPais, xPais,
 * fone, email and IE first call VersaoNotasTecnicas.GerarInformacaoNT2018005 and return null when
 * it returns false, so XmlSerializer omits those elements whatever their values. The values live
 * in XmlIgnore properties at the end of the class, and the string wrappers read and write them.
 * CNPJ, CPF, xLgr, nro, xCpl, xBairro, cMun, xMun and UF are not gated and are written whenever
 * they are non-null.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G01;

public class Entrega
{
	[System.Xml.Serialization.XmlElement(ElementName = "CNPJ")]
	public string CNPJ
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "CPF")]
	public string CPF
	{
		get;
		set;
	}

	/// <summary>
	/// The setter stores the value whatever the gate says, so deserializing keeps xNome even when
	/// the gate would hide it on output.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "xNome")]
	public string stringxNome
	{
		get
		{
			if (!Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return xNome;
		}
		set
		{
			xNome = value;
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "xLgr")]
	public string xLgr
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "nro")]
	public string nro
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "xCpl")]
	public string xCpl
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "xBairro")]
	public string xBairro
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "cMun")]
	public int cMun
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "xMun")]
	public string xMun
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement(ElementName = "UF")]
	public string UF
	{
		get;
		set;
	}

	/// <summary>
	/// Both checks must pass. A CEP of 1310100 with the gate returning true is written as 01310100,
	/// while zero or a false gate omits the element. The setter ignores the gate and throws on
	/// non-numeric text.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "CEP")]
	public string stringCep
	{
		get
		{
			if (CEP == 0 || !Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return CEP.ToString().PadLeft(8, '0');
		}
		set
		{
			CEP = int.Parse(value);
		}
	}

	/// <summary>
	/// Zero or a false gate omits the element. Otherwise the number is written unpadded.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "cPais")]
	public string stringCPais
	{
		get
		{
			if (cPais == 0 || !Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return cPais.ToString();
		}
		set
		{
			cPais = int.Parse(value);
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "xPais")]
	public string stringxPais
	{
		get
		{
			if (!Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return xPais;
		}
		set
		{
			xPais = value;
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "fone")]
	public string stringFone
	{
		get
		{
			if (!Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return fone;
		}
		set
		{
			fone = value;
		}
	}

	[System.Xml.Serialization.XmlElement(ElementName = "email")]
	public string stringEmail
	{
		get
		{
			if (!Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return email;
		}
		set
		{
			email = value;
		}
	}

	/// <summary>
	/// A null or empty IE is rejected before the gate is consulted, so an empty IE element is never
	/// written.
	/// </summary>
	[System.Xml.Serialization.XmlElement(ElementName = "IE")]
	public string stringIE
	{
		get
		{
			if (string.IsNullOrEmpty(IE) || !Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.VersaoNotasTecnicas.GerarInformacaoNT2018005())
			{
				return null;
			}
			return IE;
		}
		set
		{
			IE = value;
		}
	}

	/// <summary>
	/// These are the backing values for the gated wrappers above. XmlIgnore keeps them out of the
	/// XML, so only the wrappers produce these elements.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public string xNome
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public int CEP
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public int cPais
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public string xPais
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public string fone
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public string email
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlIgnore]
	public string IE
	{
		get;
		set;
	}
}
