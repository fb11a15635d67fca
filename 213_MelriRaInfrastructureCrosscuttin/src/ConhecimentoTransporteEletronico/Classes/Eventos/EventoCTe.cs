/*
 * One event document, eventoCTe, holding infEvento and an XML-DSig Signature element, with Versao
 * set to 4 by the constructor. Criar and ComInfEvento build it fluently: ComInfEvento stores the
 * value on the receiver and returns a copy made by Build.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(ElementName = "eventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class EventoCTe : AtributoVersao
    {
        public EventoCTe()
        {
	        Versao = 4;
        }

	    private EventoCTe(InfEventoEnvCTe infevento) : this()
	    {
		    InfEvento = infevento;
	    }

	    /// <summary>
	    /// The copy carries only InfEvento. Signature is not carried over, and Versao comes back as
	    /// 4 from the default constructor.
	    /// </summary>
	    protected EventoCTe Build()
	    {
		    return new EventoCTe(InfEvento);
	    }

		[XmlElement(ElementName = "infEvento")]
        public InfEventoEnvCTe InfEvento { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

	    public static EventoCTe Criar()
	    {
		    return new EventoCTe();
	    }

	    public EventoCTe ComInfEvento(InfEventoEnvCTe infevento)
	    {
		    InfEvento = infevento;
		    return Build();
	    }
    }
}
