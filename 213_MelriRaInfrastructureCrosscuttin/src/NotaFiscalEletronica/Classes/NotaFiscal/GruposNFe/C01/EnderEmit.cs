/*
 * Emitter address. Integer codes CEP and cPais are exposed through string wrappers that turn zero
 * into null, so the element is omitted, and CEP is padded back to eight digits.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01
{
    public class EnderEmit
    {
        #region DTO - Data transfer object

        [XmlElement(ElementName = "xLgr")]
        public string xLgr { get; set; }

        [XmlElement(ElementName = "nro")]
        public string nro { get; set; }

        [XmlElement(ElementName = "xCpl")]
        public string xCpl { get; set; }

        [XmlElement(ElementName = "xBairro")]
        public string xBairro { get; set; }

        /// <summary>
        /// cMun has no wrapper, so it is written even when 0, unlike CEP and cPais.
        /// </summary>
        [XmlElement(ElementName = "cMun")]
        public int cMun { get; set; }

        [XmlElement(ElementName = "xMun")]
        public string xMun { get; set; }

        [XmlElement(ElementName = "UF")]
        public string UF { get; set; }

        [XmlIgnore]
        public int CEP { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string stringCep
        {
            // Zero means unset and omits the element; otherwise the value is left-padded to 8
            // digits, so 1310100 becomes "01310100".
            get { return (CEP != default(int) ? CEP.ToString().PadLeft(8, '0') : null); }
            // Leading zeros are lost when parsing into int and restored by the getter; non-numeric
            // text or null makes int.Parse throw.
            set { CEP = int.Parse(value); }
        }

        [XmlIgnore]
        public int cPais { get; set; }

        [XmlElement(ElementName = "cPais")]
        public string stringCPais
        {
            // Same zero-means-omit rule as CEP, but without padding.
            get { return (cPais != default(int) ? cPais.ToString() : null); }
            set { cPais = int.Parse(value); }
        }

        /// <summary>
        /// Informação é obrigatória a partir da versão v3.10c em operações com o exterior
        /// </summary>
        [XmlElement(ElementName = "xPais")]
        public string xPais { get; set; }

        [XmlElement(ElementName = "fone")]
        public string fone { get; set; }

        #endregion DTO - Data transfer object
    }
}
