/*
 * Holds the emitter (emit) group. Its CNPJ is one of the parts InfNFe.stringId concatenates into
 * the access key. The constructor creates an empty EnderEmit, so a new instance writes an
 * enderEmit element unless the address is replaced or set to null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01
{
    public class Emit
    {
        #region Construtores

        public Emit()
        {
            enderEmit = new EnderEmit();
        }

        #endregion Construtores

        #region Propriedades

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string xFant { get; set; }

        [XmlElement(ElementName = "enderEmit")]
        public EnderEmit enderEmit { get; set; }

        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }

        [XmlElement(ElementName = "IEST")]
        public string IEST { get; set; }

        [XmlElement(ElementName = "IM")]
        public string IM { get; set; }

        [XmlElement(ElementName = "CNAE")]
        public string CNAE { get; set; }

        /// <summary>
        /// CRT is a non-nullable int, so it is always written, as 0 when never set.
        /// </summary>
        [XmlElement(ElementName = "CRT")]
        public int CRT { get; set; }

        [XmlElement(ElementName = "ISUFEmit")]
        public string ISUFEmit { get; set; }

        #endregion Propriedades
    }
}
