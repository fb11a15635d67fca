/*
 * Maps the ICMSTot totals block to and from XML through XmlSerializer. Every amount or quantity is
 * held as a decimal and reaches the serializer through a paired string property. On output, each
 * value is formatted with two decimals in the invariant culture; on input, the text is parsed back
 * into the decimal. Most elements are always written, even as "0.00", but five getters return null
 * for zero, so XmlSerializer leaves those elements out. The pairs are independent, with no shared
 * state and no call order.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

public class ICMSTot
{
    /// <summary>
    /// Callers work with this decimal; XmlIgnore keeps it out of the XML, so only stringVBC
    /// produces the vBC element.
    /// </summary>
    [XmlIgnore]
    public decimal vBC { get; set; }
    [XmlElement(ElementName = "vBC")]
    public string stringVBC
    {
        // For example, vBC = 1500m is written "1500.00", and an unset vBC is still written as
        // "0.00".
        get => vBC.ToString("F2", CultureInfo.InvariantCulture);
        // Parsing allows digits and one decimal point only, so text with a sign, spaces or group
        // separators throws FormatException, and the full precision read is kept in vBC.
        set => vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
    
    [XmlIgnore]
    public decimal vICMS { get; set; }
    [XmlElement(ElementName = "vICMS")]
    public string stringVICMS
    {
        get => vICMS.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSDeson { get; set; }
    [XmlElement(ElementName = "vICMSDeson")]
    public string stringVICMSDeson
    {
        get => vICMSDeson.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSDeson = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vFCPUFDest { get; set; }
    [XmlElement(ElementName = "vFCPUFDest")]
    public string stringVFCPUFDest
    {
        // A zero value returns null, and XmlSerializer skips a null string property, so no
        // vFCPUFDest element appears; 12.3m is written "12.30".
        get => vFCPUFDest == 0 ?  null : vFCPUFDest.ToString("F2", CultureInfo.InvariantCulture);
        // An absent element never reaches this setter, so the decimal stays at its default 0, and
        // the getter then omits the element again on output.
        set => vFCPUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSUFDest { get; set; }
    [XmlElement(ElementName = "vICMSUFDest")]
    public string stringVICMSUFDest
    {
        // Same zero-to-null rule as vFCPUFDest: the vICMSUFDest element is written only for a
        // nonzero total.
        get => vICMSUFDest == 0 ? null : vICMSUFDest.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSUFRemet { get; set; }
    [XmlElement(ElementName = "vICMSUFRemet")]
    public string stringVICMSUFRemet
    {
        // vICMSUFRemet also disappears from the output when it is zero, unlike vFCP just below,
        // which is always written.
        get => vICMSUFRemet == 0 ? null : vICMSUFRemet.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSUFRemet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vFCP { get; set; }
    [XmlElement(ElementName = "vFCP")]
    public string stringVFCP
    {
        // No zero check here, so vFCP is written as "0.00" when unset.
        get => vFCP.ToString("F2", CultureInfo.InvariantCulture);
        set => vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vBCST { get; set; }
    [XmlElement(ElementName = "vBCST")]
    public string stringVBCST
    {
        get => vBCST.ToString("F2", CultureInfo.InvariantCulture);
        set => vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vST { get; set; }
    [XmlElement(ElementName = "vST")]
    public string stringVST
    {
        get => vST.ToString("F2", CultureInfo.InvariantCulture);
        set => vST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vFCPST { get; set; }
    [XmlElement(ElementName = "vFCPST")]
    public string stringVFCPST
    {
        get => vFCPST.ToString("F2", CultureInfo.InvariantCulture);
        set => vFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vFCPSTRet { get; set; }
    [XmlElement(ElementName = "vFCPSTRet")]
    public string stringVFCPSTRet
    {
        get => vFCPSTRet.ToString("F2", CultureInfo.InvariantCulture);
        set => vFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// qBCMono is a quantity, yet it is still given exactly two decimals: 3m is written "3.00", and
    /// extra places read from XML are not shown on output.
    /// </summary>
    [XmlIgnore]
    public decimal qBCMono { get; set; }
    [XmlElement(ElementName = "qBCMono")]
    public string stringqBCMono
    {
        get => qBCMono.ToString("F2", CultureInfo.InvariantCulture);
        set => qBCMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSMono { get; set; }
    [XmlElement(ElementName = "vICMSMono")]
    public string stringVICMSMono
    {
        get => vICMSMono.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal qBCMonoReten { get; set; }
    [XmlElement(ElementName = "qBCMonoReten")]
    public string stringqBCMonoReten
    {
        // qBCMonoReten follows the zero-omitted rule, while qBCMono and vICMSMonoReten beside it
        // are always written.
        get => qBCMonoReten == 0 ? null :  qBCMonoReten.ToString("F2", CultureInfo.InvariantCulture);
        set => qBCMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSMonoReten { get; set; }
    [XmlElement(ElementName = "vICMSMonoReten")]
    public string stringVICMSMonoReten
    {
        get => vICMSMonoReten.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal qBCMonoRet { get; set; }
    [XmlElement(ElementName = "qBCMonoRet")]
    public string stringqBCMonoRet
    {
        // qBCMonoRet is omitted when zero, but its paired amount vICMSMonoRet below has no such
        // check and is always written.
        get => qBCMonoRet == 0 ? null : qBCMonoRet.ToString("F2", CultureInfo.InvariantCulture);
        set => qBCMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vICMSMonoRet { get; set; }
    [XmlElement(ElementName = "vICMSMonoRet")]
    public string stringVICMSMonoRet
    {
        get => vICMSMonoRet.ToString("F2", CultureInfo.InvariantCulture);
        set => vICMSMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vProd { get; set; }
    [XmlElement(ElementName = "vProd")]
    public string stringVProd
    {
        get => vProd.ToString("F2", CultureInfo.InvariantCulture);
        set => vProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vFrete { get; set; }
    [XmlElement(ElementName = "vFrete")]
    public string stringVFrete
    {
        get => vFrete.ToString("F2", CultureInfo.InvariantCulture);
        set => vFrete = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vSeg { get; set; }
    [XmlElement(ElementName = "vSeg")]
    public string stringVSeg
    {
        get => vSeg.ToString("F2", CultureInfo.InvariantCulture);
        set => vSeg = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vDesc { get; set; }
    [XmlElement(ElementName = "vDesc")]
    public string stringVDesc
    {
        get => vDesc.ToString("F2", CultureInfo.InvariantCulture);
        set => vDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vII { get; set; }
    [XmlElement(ElementName = "vII")]
    public string stringVII
    {
        get => vII.ToString("F2", CultureInfo.InvariantCulture);
        set => vII = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vIPI { get; set; }
    [XmlElement(ElementName = "vIPI")]
    public string stringVIPI
    {
        get => vIPI.ToString("F2", CultureInfo.InvariantCulture);
        set => vIPI = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vIPIDevol { get; set; }
    [XmlElement(ElementName = "vIPIDevol")]
    public string stringVIPIDevol
    {
        get => vIPIDevol.ToString("F2", CultureInfo.InvariantCulture);
        set => vIPIDevol = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vPIS { get; set; }
    [XmlElement(ElementName = "vPIS")]
    public string stringVPIS
    {
        get => vPIS.ToString("F2", CultureInfo.InvariantCulture);
        set => vPIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vCOFINS { get; set; }
    [XmlElement(ElementName = "vCOFINS")]
    public string stringVCOFINS
    {
        get => vCOFINS.ToString("F2", CultureInfo.InvariantCulture);
        set => vCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vOutro { get; set; }
    [XmlElement(ElementName = "vOutro")]
    public string stringVOutro
    {
        get => vOutro.ToString("F2", CultureInfo.InvariantCulture);
        set => vOutro = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// vNF is stored exactly as set; nothing here derives it from the other fields, so callers must
    /// fill it in themselves.
    /// </summary>
    [XmlIgnore]
    public decimal vNF { get; set; }
    [XmlElement(ElementName = "vNF")]
    public string stringVNF
    {
        get => vNF.ToString("F2", CultureInfo.InvariantCulture);
        set => vNF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }

    [XmlIgnore]
    public decimal vTotTrib { get; set; }
    [XmlElement(ElementName = "vTotTrib")]
    public string stringVTotTrib
    {
        // vTotTrib, like the other always-written totals, shows as "0.00" when never assigned.
        get => vTotTrib.ToString("F2", CultureInfo.InvariantCulture);
        set => vTotTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}
