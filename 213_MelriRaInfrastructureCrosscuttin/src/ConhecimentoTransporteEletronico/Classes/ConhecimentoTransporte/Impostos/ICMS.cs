/*
 * Wraps one ICMS variant for XML, and the runtime type of TipoICMS chooses which one is written.
 * ComTipoIcms accepts any ICMSBasico, such as the one returned by IcmsFactory.Criar.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos
{
    public class ICMS
    {
        /// <summary>
        /// The element name follows the object's type, so an ICMS20 instance is written as ICMS20.
        /// A subtype not listed here cannot be serialized, and a null TipoICMS writes no child
        /// element.
        /// </summary>
        [XmlElement("ICMS00", typeof(ICMS00))]
        [XmlElement("ICMS20", typeof(ICMS20))]
        [XmlElement("ICMS45", typeof(ICMS45))]
        [XmlElement("ICMS60", typeof(ICMS60))]
        [XmlElement("ICMS90", typeof(ICMS90))]
        [XmlElement("ICMSOutraUF", typeof(ICMSOutraUF))]
        [XmlElement("ICMSSN", typeof(ICMSSN))]
        public ICMSBasico TipoICMS { get; set; }

        public static ICMS Criar()
        {
            return new ICMS();
        }

        public ICMS ComTipoIcms(ICMSBasico tipoIcms)
        {
            TipoICMS = tipoIcms;
            return this;
        }
    }
}
