/*
 * Result payload of the NFeInutilizacao4 service, holding the retInutNFe element read from Body's
 * nfeResultMsg in the NF-e namespace.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    public class NfeInutilizacaoResult
    {
        [XmlElement(ElementName = "retInutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public RetInutNFe retInutNFe { get; set; }
    }
}
