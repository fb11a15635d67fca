/*
 * Holds fuel-origin values and exposes each one to XmlSerializer through a string property, while
 * XmlIgnore hides the typed property. Reading a string property formats the typed value, and
 * writing it parses the text back. cUFOrig and pOrig return null when zero, so XmlSerializer
 * leaves their elements out, while indImport is always written.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    public class origComb
    {
        /// <summary>
        /// Indicador de importação: 0=Nacional; 1=Importado
        /// </summary>
        [XmlIgnore]
        public int indImport
        {
            get;
            set;
        }
        [XmlElement(ElementName = "indImport")]
        public string stringnIndImport
        {
            get { return this.indImport.ToString(); }
            // Int32.Parse throws on empty or non-numeric text.
            set { this.indImport = Int32.Parse(value); }
        }

        /// <summary>
        /// Código de UF do produtor do combustível (v2,0)
        /// </summary>
        [XmlIgnore]
        public int cUFOrig
        {
            get;
            set;
        }
        [XmlElement(ElementName = "cUFOrig")]
        public string stringnCUFOrig
        {
            get
            {
                if (this.cUFOrig != 0)
                    return this.cUFOrig.ToString();
                return null;
            }
            set { this.cUFOrig = Int32.Parse(value); }
        }

        /// <summary>
        /// Percentual originário para a UF (v2,0)
        /// </summary>
        [XmlIgnore]
        public decimal pOrig
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pOrig")]
        public string stringnPOrig
        {
            get {
                // F4 with the invariant culture always gives four decimals and a dot, e.g. 12.5M
                // becomes "12.5000".
                if (this.pOrig != 0.00M)
                    return this.pOrig.ToString("F4",CultureInfo.InvariantCulture);
                return null;
            }
            // AllowDecimalPoint permits no sign or thousands separator, so "-1" or "1,000.5"
            // throw.
            set { this.pOrig = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
