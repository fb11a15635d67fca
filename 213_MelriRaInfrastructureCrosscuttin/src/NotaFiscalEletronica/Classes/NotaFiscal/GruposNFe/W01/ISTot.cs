/*
 * Carries the vIS total for XmlSerializer: the ignored decimal vIS is written by stringvIS as
 * two-decimal invariant text and parsed back on read.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

public class ISTot
{
    [XmlIgnore]
    public decimal vIS { get; set; }
    [XmlElement(ElementName = "vIS")]
    public string stringvIS
    {
        get => vIS.ToString("F2", CultureInfo.InvariantCulture);
        set => vIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
    }
}
