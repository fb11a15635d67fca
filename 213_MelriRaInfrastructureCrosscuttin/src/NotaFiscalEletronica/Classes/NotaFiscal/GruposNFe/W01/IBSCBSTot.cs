/*
 * Models the IBSCBSTot totals group and its subgroups as XmlSerializer classes, from the base
 * amount vBCIBSCBS down to the nested gIBSUF and gIBSMun totals. Every amount is kept twice: a
 * decimal marked XmlIgnore that code reads and writes, and a string property that the serializer
 * uses in its place. Each string getter formats its decimal, and each string setter parses
 * incoming text back into it. The decimal and its string partner share only that one backing
 * value, so the pairs need no call order. Subgroups are reference properties, and an unset one is
 * left null.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

/// <summary>
/// XmlRoot only takes effect when gIBSTot is serialized on its own; nested in IBSCBSTot, the
/// element name comes from the XmlElement on the gIBS property, which uses the same name.
/// </summary>
[XmlRoot(ElementName = "gIBS")]
public class gIBSTot
{
    /// <summary>
    /// When gIBSUF or gIBSMun is null, XmlSerializer writes no element for it at all rather than an
    /// empty one.
    /// </summary>
    [XmlElement(ElementName = "gIBSUF")]
    public gIBSUFTot gIBSUF { get; set; }
    [XmlElement(ElementName = "gIBSMun")]
    public gIBSMunTot gIBSMun { get; set; }
    /// <summary>
    /// XmlIgnore keeps this decimal out of the XML, so stringvIBS below is the only source of the
    /// vIBS element.
    /// </summary>
    [XmlIgnore]
    public decimal vIBS { get; set; }
    [XmlElement(ElementName = "vIBS")]
    public string stringvIBS
    {
        // "F2" with the invariant culture always gives a dot and exactly two decimals: 1234.5m
        // becomes "1234.50", and 0m becomes "0.00", so this element is written even for a zero
        // amount.
        get => vIBS.ToString("F2", CultureInfo.InvariantCulture);
        // Only digits with one optional decimal point are accepted: "10.25" gives 10.25m, while
        // "-1.00", " 1.00" or "1,000.00" throw FormatException, and null throws
        // ArgumentNullException. All digits read are stored, but output always shows two places.
        set => vIBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vCredPres { get; set; }
    [XmlElement(ElementName = "vCredPres")]
    public string stringvCredPres
    {
        // Same two-decimal output as vIBS, so a zero credit is still written as "0.00".
        get => vCredPres.ToString("F2", CultureInfo.InvariantCulture);
        set => vCredPres = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vCredPresCondSus { get; set; }
    [XmlElement(ElementName = "vCredPresCondSus")]
    public string stringvCredPresCondSus
    {
        get => vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture);
        set => vCredPresCondSus = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}

[XmlRoot(ElementName = "gIBSMun")]
public class gIBSMunTot
{
    /// <summary>
    /// gIBSMunTot and gIBSUFTot handle vDif and vDevTrib in the same way; only their third amount
    /// differs.
    /// </summary>
    [XmlIgnore]
    public decimal vDif { get; set; }
    [XmlElement(ElementName = "vDif")]
    public string stringvDif
    {
        get => vDif.ToString("F2", CultureInfo.InvariantCulture);
        set => vDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vDevTrib { get; set; }
    [XmlElement(ElementName = "vDevTrib")]
    public string stringvDevTrib
    {
        get => vDevTrib.ToString("F2", CultureInfo.InvariantCulture);
        set => vDevTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vIBSMun { get; set; }
    [XmlElement(ElementName = "vIBSMun")]
    public string stringvIBSMun
    {
        // Like every amount in this group, vIBSMun is never left out: zero is written as "0.00".
        get => vIBSMun.ToString("F2", CultureInfo.InvariantCulture);
        set => vIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}

[XmlRoot(ElementName = "gIBSUF")]
public class gIBSUFTot
{
    [XmlIgnore]
    public decimal vDif { get; set; }
    [XmlElement(ElementName = "vDif")]
    public string stringvDif
    {
        get => vDif.ToString("F2", CultureInfo.InvariantCulture);
        set => vDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vDevTrib { get; set; }
    [XmlElement(ElementName = "vDevTrib")]
    public string stringvDevTrib
    {
        get => vDevTrib.ToString("F2", CultureInfo.InvariantCulture);
        set => vDevTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vIBSUF { get; set; }
    [XmlElement(ElementName = "vIBSUF")]
    public string stringvIBSUF
    {
        get => vIBSUF.ToString("F2", CultureInfo.InvariantCulture);
        set => vIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}
/// <summary>
/// gMono has no XmlRoot, so serialized alone its root element takes the class name; inside
/// IBSCBSTot, the gMono property's XmlElement names it.
/// </summary>
public class gMono
{
    [XmlIgnore]
    public decimal vIBSMono { get; set; }
    [XmlElement(ElementName = "vIBSMono")]
    public string stringvIBSMono
    {
        get => vIBSMono.ToString("F2", CultureInfo.InvariantCulture);
        set => vIBSMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vCBSMono { get; set; }
    [XmlElement(ElementName = "vCBSMono")]
    public string stringvCBSMono
    {
        get => vCBSMono.ToString("F2", CultureInfo.InvariantCulture);
        set => vCBSMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vIBSMonoReten { get; set; }
    [XmlElement(ElementName = "vIBSMonoReten")]
    public string stringvIBSMonoReten
    {
        get => vIBSMonoReten.ToString("F2", CultureInfo.InvariantCulture);
        set => vIBSMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vCBSMonoReten { get; set; }
    [XmlElement(ElementName = "vCBSMonoReten")]
    public string stringvCBSMonoReten
    {
        get => vCBSMonoReten.ToString("F2", CultureInfo.InvariantCulture);
        set => vCBSMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vIBSMonoRet { get; set; }
    [XmlElement(ElementName = "vIBSMonoRet")]
    public string stringvIBSMonoRet
    {
        get => vIBSMonoRet.ToString("F2", CultureInfo.InvariantCulture);
        set => vIBSMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlIgnore]
    public decimal vCBSMonoRet { get; set; }
    [XmlElement(ElementName = "vCBSMonoRet")]
    public string stringvCBSMonoRet
    {
        get => vCBSMonoRet.ToString("F2", CultureInfo.InvariantCulture);
        set => vCBSMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}
/// <summary>
/// The group's root holds one base amount plus four subgroup objects; any subgroup left null drops
/// its element from the output.
/// </summary>
public class IBSCBSTot
{
    [XmlIgnore]
    public decimal vBCIBSCBS { get; set; }
    [XmlElement(ElementName = "vBCIBSCBS")]
    public string stringvBCIBSCBS
    {
        // The base amount is always written, as "0.00" when unset, because this getter has no zero
        // check.
        get => vBCIBSCBS.ToString("F2", CultureInfo.InvariantCulture);
        set => vBCIBSCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    [XmlElement(ElementName = "gIBS")]
    public gIBSTot gIBS { get; set; }
    [XmlElement(ElementName = "gCBS")]
    public gCBSTot gCBS { get; set; }
    [XmlElement(ElementName = "gMono")]
    public gMono gMono { get; set; }
    [XmlElement(ElementName = "gEstornoCred")]
    public gEstornoCredTot gEstornoCred { get; set; }
}
