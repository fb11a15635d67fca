/*
 * Holds the IS tax group. CSTIS and cClassTribIS are written exactly as given, with no padding,
 * unlike the codes in IBSCBS. The numeric fields pass through string wrappers that format with two
 * decimals in the invariant culture.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
  public class IS
  {
    [XmlElement(ElementName = "CSTIS")]
    public string CSTIS { get; set; }

    [XmlElement(ElementName = "cClassTribIS")]
    public string cClassTribIS { get; set; }

    [XmlIgnore]
    public decimal vBCIS { get; set; }

    [XmlElement(ElementName = "vBCIS")]
    public string stringvBCIS
    {
      // Every decimal element here is written even when 0, as "0.00". F2 rounds extra places, so
      // 10.456 becomes "10.46".
      get { return vBCIS.ToString("F2", CultureInfo.InvariantCulture); }
      // AllowDecimalPoint alone rejects signs, exponents, whitespace and group separators, so
      // parsing "-1" throws FormatException.
      set { vBCIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
    }

    [XmlIgnore]
    public decimal pIS { get; set; }

    [XmlElement(ElementName = "pIS")]
    public string stringpIS
    {
      get { return pIS.ToString("F2", CultureInfo.InvariantCulture); }
      set { pIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
    }

    [XmlIgnore]
    public decimal pISEspec { get; set; }

    [XmlElement(ElementName = "pISEspec")]
    public string stringpISEspec
    {
      get { return pISEspec.ToString("F2", CultureInfo.InvariantCulture); }
      set { pISEspec = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
    }

    [XmlIgnore]
    public string uTrib { get; set; }

    [XmlElement(ElementName = "uTrib")]
    public string stringuTrib
    {
      get
      {
        // Null or empty uTrib omits the element. None of the other fields in this class has such a
        // check.
        if (uTrib.IsNullOrEmpty())
          return null;

        return uTrib;
      }
      set { uTrib = value; }
    }

    [XmlIgnore]
    public decimal qTrib { get; set; }

    [XmlElement(ElementName = "qTrib")]
    public string stringqTrib
    {
      // qTrib is also cut to two decimals, e.g. 1.2345 becomes "1.23".
      get { return qTrib.ToString("F2", CultureInfo.InvariantCulture); }
      set { qTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
    }

    [XmlIgnore]
    public decimal vIS { get; set; }

    [XmlElement(ElementName = "vIS")]
    public string stringvIS
    {
      get { return vIS.ToString("F2", CultureInfo.InvariantCulture); }
      set { vIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
    }
  }
}
