
/*
 * Holds one total, vCFe, kept as a decimal and written through a string twin as invariant
 * two-decimal text.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01
{
    public class TotalCanc
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vCFe { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCFe")]
        public string stringvCFe
        {
            get
            {
                // A zero or negative value returns null, so XmlSerializer omits vCFe; 15 writes
                // "15.00".
                if (vCFe <= 0)
                    return null;
                return vCFe.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCFe = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
