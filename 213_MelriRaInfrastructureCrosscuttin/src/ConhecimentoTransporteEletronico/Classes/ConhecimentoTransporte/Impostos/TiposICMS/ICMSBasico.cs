/*
 * Base for the ICMS variants. It holds the CST element, written before any subclass element, and
 * declares the XmlIgnore Dacte members each subclass overrides to give a uniform description,
 * base, rate, value and reduction.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public abstract class ICMSBasico
    {
        [XmlElement(ElementName = "CST")]
        public string CST { get; set; }

        [XmlIgnore]
        public abstract string DescricaoCSTDacte { get; }

        [XmlIgnore]
        public abstract decimal ValorBaseCalculoDacte { get; }

        [XmlIgnore]
        public abstract decimal AliquotaIcmsDacte { get; }

        [XmlIgnore]
        public abstract decimal ValorIcmsDacte { get; }

        [XmlIgnore]
        public abstract decimal PercentualReducaoBaseCalculoDacte { get; }
    }
}
