/*
 * Wraps one event payload for XML output, with the version carried in the versaoEvento attribute.
 * The payload is typed as the abstract EventoContainer, and the serializer picks its element name
 * from the payload's runtime type through the four XmlElement attributes on that property. Com*
 * setters assign on the current instance and return a copy built by Build.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    public class DetEvento
    {
        public DetEvento()
        {
            versaoEvento = "3.00";
        }

        /// <summary>
        /// Chaining to the public constructor resets versaoEvento to "3.00" on every copy, so a
        /// versaoEvento set on the original is not carried over by Build.
        /// </summary>
        private DetEvento(EventoContainer eventocontainer) : this()
        {
            EventoContainer = eventocontainer;
        }

        protected DetEvento Build()
        {
            return new DetEvento(EventoContainer);
        }

        [XmlAttribute(AttributeName = "versaoEvento")]
        public string versaoEvento { get; set; }

        [XmlElement(Type = typeof (EvCancMDFe), ElementName = "evCancMDFe",
             Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        [XmlElement(Type = typeof (EvEncMDFe), ElementName = "evEncMDFe",
             Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        [XmlElement(Type = typeof (EvIncCondutorMDFe), ElementName = "evIncCondutorMDFe",
             Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        [XmlElement(Type = typeof (EvPagtoOperMDFe), ElementName = "evPagtoOperMDFe",
             Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public EventoContainer EventoContainer { get; set; }


        // Método para Criar o Builder da Classe
        public static DetEvento Criar()
        {
            return new DetEvento();
        }

        #region Métodos da Classe "Raiz" (Root)

        public DetEvento ComEventoContainer(EventoContainer eventocontainer)
        {
            EventoContainer = eventocontainer;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
