/*
 * Common base for the ICMS variants: a serialized CST plus five read-only getters that each
 * subtype answers.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    /// <summary>
    /// The Dacte getters are XmlIgnore, so only CST and the subtypes' own elements reach the XML.
    /// </summary>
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
