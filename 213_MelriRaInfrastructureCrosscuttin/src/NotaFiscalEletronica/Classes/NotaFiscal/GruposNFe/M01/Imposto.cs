/*
 * Gathers an item's tax groups for XmlSerializer. vTotTrib is the only member that is always
 * written. There is no constructor, so each group property starts null and is omitted until a
 * caller assigns it. Which of ISSQN, ICMS, IPI, II, PIS, COFINS and the rest appear depends
 * entirely on what the caller sets.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01
{
    public class Imposto
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vTotTrib { get; set; }
       
        /// <summary>
        /// This is emitted even when zero, as 0.00, with two decimals in invariant culture. The
        /// setter rejects signs, spaces and thousands separators.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "vTotTrib")]
        public string stringVTotTrib
        {
            get { return vTotTrib.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);}
            set { vTotTrib = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Nothing here prevents several groups being set at once. Each non-null group is written
        /// as its own element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "ISSQN")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01.ISSQN ISSQN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMS")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS ICMS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "IPI")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01.IPI IPI { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "II")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.P01.II II { get; set; }
    
        [System.Xml.Serialization.XmlElement(ElementName = "PIS")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01.PIS PIS { get; set; }
       
        [System.Xml.Serialization.XmlElement(ElementName = "PISST")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01.PISST PISST { get; set; }
       
        [System.Xml.Serialization.XmlElement(ElementName = "COFINS")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINS COFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSST")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01.COFINSST COFINSST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMSUFDest")]
        public Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSUFDest ICMSUFDest { get; set; }
        
        [System.Xml.Serialization.XmlElement(ElementName = "IBSCBS")]
        public GruposNFe.UB.IBSCBS IBSCBS { get; set; }
    }
}
