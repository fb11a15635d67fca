/*
 * Pairs defensivo and guiaTransito. The constructor creates both children, so a new instance
 * writes both sub-elements even when they hold no data.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01
{
    public class Agropecuario
    {
        #region Construtores

        public Agropecuario()
        {
            defensivo = new Defensivo();
            guiaTransito = new GuiaTransito();
        }

        #endregion Construtores

        #region Propriedades

        [XmlElement(ElementName = "defensivo")]
        public Defensivo defensivo { get; set; }

        [XmlElement(ElementName = "guiaTransito")]
        public GuiaTransito guiaTransito { get; set; }

        #endregion Propriedades
    }
}
