/*
 * Serializes the ISSQN group for XmlSerializer. Amounts are kept as decimals behind XmlIgnore and
 * written through string twins with the invariant culture. vDeducISSQN and vAliq are always
 * written, while vBC and vISSQN drop out when zero or negative. The code fields are written as
 * given, except cNatOp, which is padded to two digits. The using directives bring in HelperString
 * and Direcao for vAliq.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.U01
{
    public class ISSQN
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vDeducaoIssqn { get; set; }

        /// <summary>
        /// The element name vDeducISSQN differs from the property name; the amount is always
        /// written, as "0.00" at zero.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "vDeducISSQN")]
        public string stringvDeducIssqn
        {
            get
            {
                return vDeducaoIssqn.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Accepts only digits and one '.'; a sign or spaces throw FormatException.
                vDeducaoIssqn = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // A zero or negative vBC returns null, so the element is omitted.
                if (vBC <= 0)
                    return null;
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vAliq { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vAliq")]
        public string stringVAliq
        {
            get
            {
                // The F2 text, such as "5.00" for 5, is passed to
                // HelperString.PreencherComCaractere with Direcao.Esquerda, 6 and '0', and its
                // result becomes the element text.
                return HelperString.PreencherComCaractere(vAliq.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), Direcao.Esquerda, 6, '0');
            }
            set
            {
                vAliq = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vISSQN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vISSQN")]
        public string stringVISSQN
        {
            get
            {
                // A zero or negative vISSQN omits the element.
                if (vISSQN <= 0)
                    return null;
                return vISSQN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vISSQN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// A plain int that XmlSerializer writes as its digits, with no padding.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "cMunFG")]
        public int cMunFG { get; set; }

        /// <summary>
        /// A null string writes no cListServ element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "cListServ")]
        public string cListServ { get; set; }
        
        [System.Xml.Serialization.XmlElement(ElementName = "cServTribMun")]
        public string cServTribMun { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int cNatOp { get; set; }

        /// <summary>
        /// stringCST carries cNatOp: format "00" turns 1 into "01" and leaves 12 as "12".
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "cNatOp")]
        public string stringCST
        {
            get
            {
                return cNatOp.ToString("00");
            }
            set
            {
                cNatOp = int.Parse(value);
            }
        }

        /// <summary>
        /// Written as given, including 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "indIncFisc")]
        public int indIncFisc { get; set; }
    }
}
