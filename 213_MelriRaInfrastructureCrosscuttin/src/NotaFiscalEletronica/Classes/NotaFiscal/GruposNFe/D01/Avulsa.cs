/*
 * Holds the avulsa group. Dates are stored as DateTime and written as yyyy-MM-dd through string
 * wrappers. On reading, the text is parsed by FormatoDataHora.FormatarData with '-' as the
 * separator.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.D01
{
    public class Avulsa
    {
        #region Propriedades

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "xOrgao")]
        public string xOrgao { get; set; }

        [XmlElement(ElementName = "matr")]
        public string matr { get; set; }

        [XmlElement(ElementName = "xAgente")]
        public string xAgente { get; set; }

        /// <summary>
        /// stringFone passes this value through unchanged, so a null fone leaves the fone element
        /// out.
        /// </summary>
        [XmlIgnore]
        public string fone { get; set; }

        /// <summary>
        /// Campo tipo string, pois não há obrigatoridade de informar
        /// </summary>
        [XmlElement(ElementName = "fone")]
        public string stringFone
        {
            get { return fone; }
            set { fone = value; }
        }

        [XmlElement(ElementName = "UF")]
        public string UF { get; set; }

        [XmlElement(ElementName = "nDAR")]
        public string nDAR { get; set; }

        [XmlIgnore]
        public DateTime dEmi { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringDEmi
        {
            // There is no unset check, so a default dEmi is still written, as "0001-01-01".
            get { return dEmi.ToString("yyyy-MM-dd"); }
            set { dEmi = FormatoDataHora.FormatarData(value, '-'); }
        }

        /// <summary>
        /// vDAR itself carries the element, so its text follows XmlSerializer's double formatting
        /// rather than a fixed two-decimal form.
        /// </summary>
        [XmlElement(ElementName = "vDAR")]
        public double vDAR { get; set; }

        private string stringVDAR
        {
            get { return (vDAR > 0 ? vDAR.ToString("F2", CultureInfo.InvariantCulture) : null); }
            set { vDAR = double.Parse(value); }
        }

        [XmlElement(ElementName = "repEmi")]
        public string repEmi { get; set; }

        [XmlIgnore]
        public DateTime dPag { get; set; }

        [XmlElement(ElementName = "dPag")]
        public string stringDPag
        {
            // Same rule as dEmi: an unset dPag is written as "0001-01-01".
            get { return dPag.ToString("yyyy-MM-dd"); }
            set { dPag = FormatoDataHora.FormatarData(value, '-'); }
        }

        #endregion Propriedades
    }
}
