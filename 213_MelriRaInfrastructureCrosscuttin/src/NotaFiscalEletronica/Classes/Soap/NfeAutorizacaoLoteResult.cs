/*
 * Result payload of the NFeAutorizacao4 service, wrapping the retEnviNFe element in the NF-e
 * namespace inside Body's nfeResultMsg.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    public class NfeAutorizacaoLoteResult
    {
        [XmlElement(ElementName = "retEnviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public RetEnviNFe retEnviNFe { get; set; }
    }
}
