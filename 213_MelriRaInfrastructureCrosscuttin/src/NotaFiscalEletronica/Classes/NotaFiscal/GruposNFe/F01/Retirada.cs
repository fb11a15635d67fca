/*
 * Maps one group of the document to and from XML through XmlSerializer, and each public property
 * becomes an element of the same name. The numeric CEP and cPais values and the IE text are kept
 * in XmlIgnore properties. String wrappers expose them to the serializer: their getters return
 * null to leave the element out, and their setters parse the text back.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;

public class Retirada
{
    [System.Xml.Serialization.XmlElement(ElementName = "CNPJ")]
    public string CNPJ
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "CPF")]
    public string CPF
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xNome")]
    public string xNome
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xLgr")]
    public string xLgr
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "nro")]
    public string nro
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xCpl")]
    public string xCpl
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xBairro")]
    public string xBairro
    {
        get; set;
    }

    /// <summary>
    /// This is written as the plain integer with no padding, unlike CEP below.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "cMun")]
    public int cMun
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xMun")]
    public string xMun
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "UF")]
    public string UF
    {
        get; set;
    }

    [System.Xml.Serialization.XmlIgnore]
    public int CEP
    {
        get; set;
    }

    /// <summary>
    /// The value is padded to eight digits so leading zeros survive the int round trip. A CEP of
    /// 1310100 is written as 01310100, and parsing that text gives 1310100 again. Zero returns
    /// null, so the element is omitted. Non-numeric text throws in int.Parse.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "CEP")]
    public string stringCep
    {
        get { return CEP != 0 ? CEP.ToString().PadLeft(8, '0') : null; }
        set { CEP = int.Parse(value); }
    }

    [System.Xml.Serialization.XmlIgnore]
    public int cPais
    {
        get; set;
    }

    /// <summary>
    /// Zero means unset and leaves the element out. Any other value is written without padding.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "cPais")]
    public string stringCPais
    {
        get { return cPais != 0 ? cPais.ToString() : null; }
        set { cPais = int.Parse(value); }
    }

    [System.Xml.Serialization.XmlElement(ElementName = "xPais")]
    public string xPais
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "fone")]
    public string fone
    {
        get; set;
    }

    [System.Xml.Serialization.XmlElement(ElementName = "email")]
    public string email
    {
        get; set;
    }

    [System.Xml.Serialization.XmlIgnore]
    public string IE
    {
        get; set;
    }

    /// <summary>
    /// A null IE and an empty IE both return null, so no empty IE element is written.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "IE")]
    public string stringIE
    {
        get { return !string.IsNullOrEmpty(IE) ? IE : null; }
        set { IE = value; }
    }
}
