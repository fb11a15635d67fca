/*
 * Maps a group of service totals to and from XML through XmlSerializer. Each value is stored in an
 * XmlIgnore property, and a string property marked with XmlElement produces or consumes the
 * element text. Every getter except vServ's returns null at the type's default value (zero, or
 * DateTime.MinValue for dCompet), which makes the serializer omit that element. An unset instance
 * therefore writes only vServ. Money is written with two decimals in invariant culture.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01
{
    public class ISSQNtot
    {
        [XmlIgnore]
        public decimal vServ { get; set; }
        [XmlElement(ElementName = "vServ")]
        public string stringVServ
        {
            get
            {
                // vServ is written even when zero, as "0.00". This is the only element in the
                // group without the zero check.
                return vServ.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsing accepts digits and a single '.' only. A negative or thousands-separated
                // value throws FormatException while reading.
                vServ = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vBC { get; set; }
        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // vBC at zero is omitted, and 250.5 is written as "250.50".
                if (vBC != 0.00m)
                    return vBC.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vISS { get; set; }
        [XmlElement(ElementName = "vISS")]
        public string stringVISS
        {
            get
            {
                if (vISS != 0.00m)
                    return vISS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vISS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vPIS { get; set; }
        [XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            get
            {
                if (vPIS != 0.00m)
                    return vPIS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vPIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vCOFINS { get; set; }
        [XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                if (vCOFINS != 0.00m)
                    return vCOFINS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public DateTime dCompet { get; set; }
        [XmlElement(ElementName = "dCompet")]
        public string stringDCompet
        {
            get
            {
                // DateTime.MinValue is the default for an unset dCompet, so a date that was never
                // assigned produces no element. Any other value is written as year-month-day with
                // only the date part, and any time of day is dropped.
                if (dCompet != DateTime.MinValue)
                    return dCompet.ToString("yyyy-MM-dd");
                else
                    return null;
            }
            set
            {
                // Convert.ToDateTime parses with the current culture. The year-month-day text
                // written above reads back, but a time part in the input is kept on the DateTime.
                dCompet = Convert.ToDateTime(value);
            }
        }

        [XmlIgnore]
        public decimal vDeducao { get; set; }
        [XmlElement(ElementName = "vDeducao")]
        public string stringVDeducao
        {
            get
            {
                if (vDeducao != 0.00m)
                    return vDeducao.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vDeducao = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vOutro { get; set; }
        [XmlElement(ElementName = "vOutro")]
        public string stringVOutro
        {
            get
            {
                if (vOutro != 0.00m)
                    return vOutro.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vOutro = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vDescIncond { get; set; }
        [XmlElement(ElementName = "vDescIncond")]
        public string stringVDescIncond
        {
            get
            {
                if (vDescIncond != 0.00m)
                    return vDescIncond.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vDescIncond = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vDescCond { get; set; }
        [XmlElement(ElementName = "vDescCond")]
        public string stringVDescCond
        {
            get
            {
                // Uses the same zero check as the other money fields. 0.00M and 0.00m are the same
                // decimal literal.
                if (vDescCond != 0.00M)
                    return vDescCond.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vDescCond = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vISSRet { get; set; }
        [XmlElement(ElementName = "vISSRet")]
        public string stringvISSRet
        {
            get
            {
                // vISSRet at zero is left out, and 12.3 is written as "12.30".
                if (vISSRet != 0.00m)
                    return vISSRet.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vISSRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public int cRegTrib { get; set; }
        [XmlElement(ElementName = "cRegTrib")]
        public string stringcRegTrib
        {
            get
            {
                // cRegTrib is written as plain digits with no padding, so 6 becomes "6". Zero
                // means unset and omits the element, so a code of 0 can never be written.
                if (cRegTrib != 0)
                    return cRegTrib.ToString();
                else
                    return null;
            }
            set
            {
                // Convert.ToInt32 parses with the current culture. It throws FormatException on
                // non-numeric text and OverflowException past the int range.
                cRegTrib = Convert.ToInt32(value);
            }
        }
    }
}
