/*
 * Serializes six totals as invariant two-decimal text through string twins for XmlSerializer. Each
 * getter returns null when its value is exactly zero, so only nonzero totals, negative ones
 * included, produce elements. An all-zero instance set on Total.ISSQNtot still writes an empty
 * ISSQNtot element.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01
{
    public class ISSQNtot
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }
        
        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // This is an exact-zero test, not the <= 0 used in ISSQN and Total: 0.00 is
                // omitted, but -5 is written as "-5.00".
                if (vBC == decimal.Zero)
                    return null;
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set 
            {
                // Accepts only digits and '.'; an absent element leaves vBC at 0.
                vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vISS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vISS")]
        public string stringVISS
        {
            get
            {
                // Dropped at zero; 2.5 writes "2.50".
                if (vISS == decimal.Zero)
                    return null;
                return vISS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vISS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            get
            {
                // Same exact-zero rule as the other totals.
                if (vPIS == decimal.Zero)
                    return null;
                return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCOFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                // Same exact-zero rule.
                if (vCOFINS == decimal.Zero)
                    return null;
                return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vPISST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vPISST")]
        public string stringvPISST
        {
            get
            {
                // Same exact-zero rule; a nonzero value is written with two decimals.
                if (vPISST == decimal.Zero)
                    return null;
                return vPISST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vPISST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCOFINSST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCOFINSST")]
        public string stringvCOFINSST
        {
            get
            {
                // Same exact-zero rule as the other five totals.
                if (vCOFINSST == decimal.Zero)
                    return null;
                return vCOFINSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
