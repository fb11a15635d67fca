/*
 * Destination address, using the same wrapper pattern as EnderEmit: zero codes become null so the
 * element is omitted, and CEP is padded to eight digits. CEPFormatado adds a display form derived
 * from stringCep, and it is never serialized.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01
{
    public class EnderDest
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
        /// Unlike in EnderEmit, cMun here goes through a wrapper, so a value of 0 omits the cMun
        /// element.
        /// </summary>
        [XmlIgnore]
        public int cMun { get; set; }

        [XmlElement(ElementName = "cMun")]
        public string stringCMun
        {
            get { return (cMun != default(int) ? cMun.ToString() : null); }
            set { cMun = int.Parse(value); }
        }

        [XmlElement(ElementName = "xMun")]
        public string xMun { get; set; }

        [XmlElement(ElementName = "UF")]
        public string UF { get; set; }

        [XmlIgnore]
        public int CEP { get; set; }

        private string _cepFormatado;
        [XmlIgnore]
        public string CEPFormatado
        {
            // Takes the padded CEP and inserts " - " after the fifth character, so CEP 1310100
            // gives "01310100" and then "01310 - 100". When CEP is 0, stringCep is null; the ?? ""
            // keeps the length check from throwing, and null is returned.
            get { return (stringCep ?? "").Length > 5 ? stringCep.Insert(5, " - ") : stringCep; }
            set { _cepFormatado = value; }
        }

        [XmlElement(ElementName = "CEP")]
        public string stringCep
        {
            // Zero omits the element; otherwise the value is padded to 8 digits. CEPFormatado
            // depends on this getter.
            get { return (CEP != default(int) ? CEP.ToString().PadLeft(8, '0') : null); }
            set { CEP = int.Parse(value); }
        }

        [XmlIgnore]
        public int cPais { get; set; }

        [XmlElement(ElementName = "cPais")]
        public string stringCPais
        {
            // Zero omits cPais; other values are written without padding.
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
