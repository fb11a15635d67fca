/*
 * Batch envelope for sending events, holding idLote and a list of eventoCTe elements, with Versao
 * set to 4. The two-argument constructor runs the default one first, then wraps the single event
 * in a new one-item list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(ElementName = "envEvento", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class EnvEvento : AtributoVersao
    {
        public EnvEvento()
        {
	        Versao = 4;
        }

        public EnvEvento(long idLote, EventoCTe eventoCTe) : this()
        {
            IdLote = idLote;
            Evento = new List<EventoCTe> { eventoCTe };
        }

        [XmlElement(ElementName = "idLote")]
        public long IdLote { get; set; }

        [XmlElement(ElementName = "evento")]
        public List<EventoCTe> Evento { get; set; }
    }
}
