/*
 * Result payload of the NFeStatusServico4 service, holding the retConsStatServ element read from
 * Body's nfeResultMsg in the NF-e namespace.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    public class NfeStatusServicoNf2Result
    {
        [XmlElement(ElementName = "retConsStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public RetConsStatServ retConsStatServ { get; set; }
    }
}
