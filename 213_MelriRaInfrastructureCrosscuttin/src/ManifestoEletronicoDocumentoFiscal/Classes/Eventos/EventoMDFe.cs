/*
 * Wraps an InfEventoEnvMDFe and an XML digital signature under the eventoMDFe root, with Versao
 * preset to 3.0 by the public constructor. Criar and ComInfEvento form a short fluent chain.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [XmlRoot(ElementName = "eventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class EventoMDFe : AtributoVersao
    {
        public EventoMDFe()
        {
            Versao = 3.0;
        }

        private EventoMDFe(InfEventoEnvMDFe infevento)
        : this()
        {
            InfEvento = infevento;
        }

        /// <summary>
        /// Copies only InfEvento into a new instance. A Signature set on the receiver is not
        /// carried into the copy, so the signature has to be set on the final instance of the
        /// chain.
        /// </summary>
        protected EventoMDFe Build()
        {
            return new EventoMDFe(InfEvento);
        }

        [XmlElement(ElementName = "infEvento")]
        public InfEventoEnvMDFe InfEvento { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }


        #region Métodos Fluentes

        public static EventoMDFe Criar()
        {
            return new EventoMDFe();
        }

        public EventoMDFe ComInfEvento(InfEventoEnvMDFe infevento)
        {
            InfEvento = infevento;

            return Build();
        }

        #endregion
    }
}
