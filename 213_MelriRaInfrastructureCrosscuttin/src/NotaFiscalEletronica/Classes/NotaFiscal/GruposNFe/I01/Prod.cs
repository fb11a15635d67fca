/*
 * Describes one product line of the invoice for XmlSerializer. Quantities, prices and charges are
 * stored as decimals under [XmlIgnore] and written through string twins with fixed invariant
 * precision: four places for quantities, ten for unit prices and two for amounts. The optional
 * amounts (freight, insurance, discount and other) turn into null so their elements vanish, while
 * nested groups and lists are written only when present. Order references go through backing
 * fields so that "0" counts as absent.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class Prod
    {
        /// <summary>
        /// These backing fields keep exactly what was assigned; only the getters below filter out
        /// empty values and "0".
        /// </summary>
        private string _xPed;
        private string _nItemPed;

        public Prod()
        {
            // DI, med and rastro start as empty lists and emit nothing until items are added,
            // while detExport is not set here and stays null until assigned.
            this.DI = new List<DI>();
            this.med = new List<med>();
            this.rastro = new List<rastro>();
        }

        [XmlElement(ElementName = "cProd")]
        public string cProd { get; set; }

        [XmlElement(ElementName = "cEAN")]
        public string cEAN { get; set; }

        [XmlElement(ElementName = "xProd")]
        public string xProd { get; set; }

        [XmlElement(ElementName = "NCM")]
        public string NCM { get; set; }

        [XmlElement(ElementName = "NVE")]
        public string NVE { get; set; }

        [XmlElement(ElementName = "CEST")]
        public string CEST { get; set; }

        [XmlElement(ElementName = "indEscala")]
        public string indEscala { get; set; }

        [XmlElement(ElementName = "CNPJFab")]
        public string CNPJFab { get; set; }

        [XmlElement(ElementName = "cBenef")]
        public string cBenef { get; set; }

        /// <summary>
        /// When gCred is null, no gCred element is written; comb below follows the same rule.
        /// </summary>
        [XmlElement(ElementName = "gCred")]
        public gCred gCred { get; set; }

        [XmlIgnore]
        public int EXTIPI { get; set; }

        [XmlElement(ElementName = "EXTIPI")]
        public string stringEXTIPI
        {
            get
            {
                // Zero means absent, and any other value is zero-padded to three digits, so 5
                // becomes "005" and 12 becomes "012".
                if (this.EXTIPI == 0)
                    return null;
                return this.EXTIPI.ToString("000");
            }
            set
            {
                // Unlike the decimal setters, int.Parse here uses the current culture and the
                // default integer style, and "005" reads back as 5.
                this.EXTIPI = int.Parse(value);
            }
        }

        [XmlElement(ElementName = "CFOP")]
        public int CFOP { get; set; }

        [XmlElement(ElementName = "uCom")]
        public string uCom { get; set; }

        [XmlIgnore]
        public decimal qCom { get; set; }

        [XmlElement(ElementName = "qCom")]
        public string stringQCom
        {
            get
            {
                // The quantity is never left out: 2.5 is written as "2.5000" and zero as "0.0000".
                return this.qCom.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                // Every decimal setter in this class uses AllowDecimalPoint only, so a leading
                // minus throws FormatException and a null value throws ArgumentNullException.
                this.qCom = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vUnCom { get; set; }

        [XmlElement(ElementName = "vUnCom")]
        public string stringVUnCom
        {
            get
            {
                // Ten decimals are written, so 3.75 becomes "3.7500000000", and values with more
                // digits are rounded to ten places.
                return this.vUnCom.ToString("F10", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vUnCom = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vProd { get; set; }

        [XmlElement(ElementName = "vProd")]
        public string stringVProd
        {
            get
            {
                // vProd is always written with two places, so 12.349 becomes "12.35".
                return vProd.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "cEANTrib")]
        public string cEANTrib { get; set; }

        [XmlElement(ElementName = "uTrib")]
        public string uTrib { get; set; }

        [XmlIgnore]
        public decimal qTrib { get; set; }

        [XmlElement(ElementName = "qTrib")]
        public string stringQTrib
        {
            get
            {
                // This follows the same four-place rule as qCom, and zero still emits "0.0000".
                return this.qTrib.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                this.qTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vUnTrib { get; set; }

        [XmlElement(ElementName = "vUnTrib")]
        public string stringVUnTrib
        {
            get
            {

                // This follows the same ten-place rule as vUnCom and is always written.
                return this.vUnTrib.ToString("F10", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vUnTrib = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vFrete { get; set; }

        [XmlElement(ElementName = "vFrete")]
        public string StringvFrete
        {
            get
            {
                // Only exactly zero is dropped, so a negative freight such as -1 is still written
                // as "-1.00"; vSeg and vDesc below behave the same.
                if (this.vFrete == 0)
                    return null;
                return this.vFrete.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vFrete = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vSeg { get; set; }

        [XmlElement(ElementName = "vSeg")]
        public string StringVSeg
        {
            get
            {
                if (vSeg == 0)
                    return null;
                return this.vSeg.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vSeg = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vDesc { get; set; }

        [XmlElement(ElementName = "vDesc")]
        public string StringVDesc
        {
            get
            {
                if (vDesc == 0)
                    return null;
                return vDesc.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vOutro { get; set; }

        [XmlElement(ElementName = "vOutro")]
        public string StringVOutro
        {
            get
            {
                // This test is <= 0, not == 0 as for vFrete, vSeg and vDesc, so negative values
                // are left out as well.
                if (vOutro <= 0)
                    return null;

                return this.vOutro.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vOutro = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// indTot is an int and is always written, with 0 included.
        /// </summary>
        [XmlElement(ElementName = "indTot")]
        public int indTot { get; set; }

        [XmlElement(ElementName = "DI")]
        public List<DI> DI { get; set; }

        [XmlElement(ElementName = "detExport")]
        public List<detExport> detExport { get; set; }

        [XmlElement(ElementName = "xPed")]
        public string xPed
        {
            get
            {
                // Null, empty and the literal "0" all give null, so no xPed element is written for
                // them.
                if (string.IsNullOrEmpty(_xPed) || _xPed == "0")
                    return null;
                return _xPed;
            }
            set
            {
                _xPed = value;
            }
        }

        [XmlElement(ElementName = "nItemPed")]
        public string nItemPed
        {
            get
            {
                // The same rule as xPed applies: null, empty or "0" leaves nItemPed out.
                if (string.IsNullOrEmpty(_nItemPed) || _nItemPed == "0")
                    return null;
                return _nItemPed;
            }
            set
            {
                _nItemPed = value;
            }
        }

        [XmlElement(ElementName = "nFCI")]
        public string nFCI { get; set; }

        [XmlElement(ElementName = "rastro")]
        public List<rastro> rastro { get; set; }

        [XmlElement(ElementName = "med")]
        public List<med> med { get; set; }

        [XmlElement(ElementName = "comb")]
        public comb comb { get; set; }

        [XmlElement(ElementName = "nRECOPI")]
        public string nRECOPI { get; set; }

    }
}
