/*
 * Wraps the modal-specific data with its version attribute, in the CT-e namespace given on the
 * attributes.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    [System.Serializable]
    [XmlRoot(ElementName = "infModal", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class InfModal
    {
        [XmlAttribute(AttributeName = "versaoModal")]
        public string VersaoModal { get; set; }

        /// <summary>
        /// Only a Rodo instance can be written, as rodoOS. Any other Modal subtype makes
        /// XmlSerializer fail, and null writes nothing.
        /// </summary>
        [XmlElement("rodoOS", typeof(Rodo), Namespace = "http://www.portalfiscal.inf.br/cte")]
        public Modal Modal { get; set; }

        public static InfModal Criar()
        {
            return new InfModal();
        }

        public InfModal ComVersaoModal(string versaoModal)
        {
            this.VersaoModal = Helper.HelperString.LimparEspacos(versaoModal);
            return this;
        }

        public InfModal ComModal(Modal modal)
        {
            this.Modal = modal;
            return this;
        }
    }
}
