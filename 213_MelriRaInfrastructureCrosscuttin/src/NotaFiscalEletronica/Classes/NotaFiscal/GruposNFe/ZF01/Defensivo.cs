/*
 * Two strings written as child elements of defensivo; a null value leaves its element out.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01
{
    public class Defensivo
    {
        #region Propriedades

        [XmlElement(ElementName = "nReceituario")]
        public string nReceituario { get; set; }

        [XmlElement(ElementName = "CPFRespTec")]
        public string CPFRespTec { get; set; }

        #endregion Propriedades
    }
}
