/*
 * Wraps one ICMS variant for serialization, built through Criar and ComTipoIcms.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class ICMS
    {
        /// <summary>
        /// XmlSerializer picks the element name from the runtime type of TipoICMS, so an ICMS20
        /// instance is written as ICMS20. A subtype not listed here makes serialization fail, and
        /// null writes nothing.
        /// </summary>
        [XmlElement("ICMS00", typeof(ICMS00))]
        [XmlElement("ICMS20", typeof(ICMS20))]
        [XmlElement("ICMS45", typeof(ICMS45))]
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
