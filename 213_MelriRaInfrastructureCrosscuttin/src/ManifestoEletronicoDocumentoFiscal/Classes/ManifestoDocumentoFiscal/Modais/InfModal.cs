using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais
{
    /// <summary>
    /// Informações do modal do MDF-e
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "InfModal", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class InfModal
    {
        /// <summary>
        /// Versão do leiaute do modal
        /// </summary>
        [XmlAttribute(AttributeName = "versaoModal")]
        public string VersaoModal { get; set; }
        /// <summary>
        /// Informações do modal MDF-e
        /// </summary>
        [XmlElement(ElementName = "rodo", Type = typeof(Rodo), Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public Modal Modal { get; set; }

        /// <summary>
        /// RNTRC da empresa emitente do documento
        /// </summary>
        [XmlIgnore]
        public string RNTRC => HelperObject.To<Rodo>(Modal)?.InfAntt?.Rntrc ?? string.Empty;

        /// <summary>
        /// Criar
        /// </summary>
        public static InfModal Criar() => new InfModal();

        /// <summary>
        /// Versão do leiaute do modal.
        /// </summary>
        public InfModal ComVersaoModal(string versaoModal)
        {
            // Unlike the other builders, these methods change and return this instance instead of
            // a copy.
            VersaoModal = HelperString.LimparEspacos(versaoModal);
            return this;
        }

        /// <summary>
        /// Informações do modal.
        /// </summary>
        public InfModal ComModal(Modal modal)
        {
            Modal = modal;
            return this;
        }

        /// <summary>
        /// Informações exclusivas do modal rodoviário
        /// </summary>
        [XmlIgnore]
        public Rodo Rodoviario => HelperObject.To<Rodo>(Modal);
    } //InfModal
}
