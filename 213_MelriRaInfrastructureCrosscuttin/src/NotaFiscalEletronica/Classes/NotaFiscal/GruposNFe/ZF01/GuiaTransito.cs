/*
 * tpGuia and nGuia are plain ints and are always written, as 0 when unset. A null UFGuia or
 * serieGuia is omitted.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01
{
    public class GuiaTransito
    {
        #region Propriedades

        [XmlElement(ElementName = "tpGuia")]
        public int tpGuia { get; set; }

        [XmlElement(ElementName = "UFGuia")]
        public string UFGuia { get; set; }

        [XmlElement(ElementName = "serieGuia")]
        public string serieGuia { get; set; }

        [XmlElement(ElementName = "nGuia")]
        public int nGuia { get; set; }

        #endregion Propriedades
    }
}
