/*
 * Pairs a sent eventoCTe with its retEvento result under procEventoCTe, with Versao set to 4 by
 * the constructor. Both children stay null until assigned.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "procEventoCTe")]
    public class ProcEventoCTe : AtributoVersao
    {
        public ProcEventoCTe()
        {
	        Versao = 4;
        }

        [XmlElement(ElementName = "eventoCTe")]
        public EventoCTe EventoCTe { get; set; }

        [XmlElement(ElementName = "retEvento")]
        public RetEventoCTe RetEvento { get; set; }
    }
}
