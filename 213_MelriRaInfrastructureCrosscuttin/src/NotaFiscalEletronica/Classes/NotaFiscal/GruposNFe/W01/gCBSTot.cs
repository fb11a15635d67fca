using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01
{
    /// <summary>
    /// Serialized as gCBS when used as a root. Every amount is always written with two decimals,
    /// including 0.00.
    /// </summary>
    [XmlRoot(ElementName = "gCBS")]
    public class gCBSTot
    {
        /// <summary>
        /// Montante do valor do CBS diferido.
        /// </summary>
        [XmlIgnore]
        public decimal vDif { get; set; }

        [XmlElement(ElementName = "vDif")]
        public string stringvDif
        {
            // For example, 10.5m becomes "10.50"; the invariant culture keeps the dot separator.
            get { return vDif.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            // Signs are rejected on parse because only AllowDecimalPoint is given.
            set { vDif = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        ///  ValorTotal do CBS com devolução de tributos, em NT 2025.002
        /// </summary>
        [XmlIgnore]
        public decimal vDevTrib { get; set; }

        [XmlElement(ElementName = "vDevTrib")]
        public string stringvDevTrib
        {
            get { return vDevTrib.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vDevTrib = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        /// Montante do valor da CBS.
        /// </summary>
        [XmlIgnore]
        public decimal vCBS { get; set; }

        [XmlElement(ElementName = "vCBS")]
        public string stringvCBS
        {
            get { return vCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vCBS = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        /// Montante do valor do crédito presumido em operetação interna da CBS.
        /// </summary>
        [XmlIgnore]
        public decimal vCredPres { get; set; }

        [XmlElement(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get { return vCredPres.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vCredPres = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        /// Montante do valor do crédito presumido em condição suspensiva em operação da CBS.
        /// </summary>
        [XmlIgnore]
        public decimal vCredPresCondSus { get; set; }

        [XmlElement(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            get { return vCredPresCondSus.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vCredPresCondSus = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }
    }
}
