/*
 * Holds pump meter readings. The nozzle, pump and tank numbers are ints exposed as strings that
 * leave out zero. The initial reading is always written with three invariant decimals, and the
 * final reading is written the same way unless it is zero.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    public class encerrante
    {
        [XmlIgnore]
        public int nBico { get; set; }

        [XmlElement(ElementName = "nBico")]
        public string stringnBico
        {
            get
            {
                // Zero gives null and no element, and 3 is written as "3"; nBomba and nTanque
                // follow the same rule.
                if (nBico == 0)
                    return null;
                 return this.nBico.ToString();
            }
            set
            {
                // int.Parse throws ArgumentNullException for null and FormatException for
                // non-numeric text.
                this.nBico = int.Parse(value);
            }
        }

        [XmlIgnore]
        public int nBomba { get; set; }

        [XmlElement(ElementName = "nBomba")]
        public string stringnBomba
        {
            get
            {
                if (nBomba == 0)
                    return null;
                return this.nBomba.ToString();
            }
            set
            {
                this.nBomba = int.Parse(value);
            }
        }

        [XmlIgnore]
        public int nTanque { get; set; }

        [XmlElement(ElementName = "nTanque")]
        public string stringnTanque
        {
            get
            {
                if (nTanque == 0)
                    return null;
                 return this.nTanque.ToString();
            }
            set
            {
                this.nTanque = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal vEncIni { get; set; }

        [XmlElement(ElementName = "vEncIni")]
        public string stringvEncIni
        {
            get
            {
                // Nothing checks for zero, so an unset initial reading emits "0.000", and 12345.6
                // becomes "12345.600".
                return vEncIni.ToString("F3", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vEncIni = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vEncFin { get; set; }

        [XmlElement(ElementName = "vEncFin")]
        public string stringvEncFin
        {
            get
            {
                // Unlike vEncIni, a zero final reading is left out.
                if (vEncFin == 0)
                    return null;
                return this.vEncFin.ToString("F3", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vEncFin = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
