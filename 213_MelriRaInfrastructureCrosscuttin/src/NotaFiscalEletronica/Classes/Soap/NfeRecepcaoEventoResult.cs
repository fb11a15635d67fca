/*
 * Result payload of the NFeRecepcaoEvento4 service, holding the retEnvEvento element read from
 * Body's nfeResultMsg in the NF-e namespace.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    public class NfeRecepcaoEventoResult
    {
        [XmlElement(ElementName = "retEnvEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public RetEnvEvento retEnvEvento { get; set; }
    }
}
