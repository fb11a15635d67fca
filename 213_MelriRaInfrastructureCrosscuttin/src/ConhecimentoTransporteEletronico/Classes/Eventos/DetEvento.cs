/*
 * Wraps one event payload under detEvento, with a versaoEvento attribute that defaults to "4.00".
 * EventoContainer is written as evCancCTe, evCCeCTe, evPrestDesacordo or evCancPrestDesacordo
 * according to its runtime subclass, and reading maps each of those names back to its class. Criar
 * and ComEventoContainer follow the same assign-then-copy builder style as the other event
 * classes.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    public class DetEvento
    {
        public DetEvento()
        {
	        versaoEvento = "4.00";
        }

	    private DetEvento(EventoContainer eventocontainer) : this()
	    {
		    EventoContainer = eventocontainer;
	    }

	    /// <summary>
	    /// The copy comes from the private constructor, which runs the default one first. Its
	    /// versaoEvento is therefore "4.00" whatever this instance held, and only EventoContainer
	    /// is carried over.
	    /// </summary>
	    protected DetEvento Build()
	    {
		    return new DetEvento(EventoContainer);
	    }

		[XmlAttribute(AttributeName = "versaoEvento")]
        public string versaoEvento { get; set; }

        /// <summary>
        /// A subclass with no matching attribute here cannot be serialized, because XmlSerializer
        /// rejects derived types it was not told about.
        /// </summary>
        [XmlElement("evCancCTe", typeof(EvCancCTe), Namespace = "http://www.portalfiscal.inf.br/cte")]
        [XmlElement("evCCeCTe", typeof(EvCCeCTe), Namespace = "http://www.portalfiscal.inf.br/cte")]
		[XmlElement("evPrestDesacordo", typeof(EvPrestDesacordo), Namespace = "http://www.portalfiscal.inf.br/cte")]
		[XmlElement("evCancPrestDesacordo", typeof(EvCancPrestDesacordo), Namespace = "http://www.portalfiscal.inf.br/cte")]
        public EventoContainer EventoContainer { get; set; }

	    public static DetEvento Criar()
	    {
		    return new DetEvento();
	    }

	    public DetEvento ComEventoContainer(EventoContainer eventocontainer)
	    {
		    EventoContainer = eventocontainer;
		    return Build();
	    }
    }
}
