/*
 * Models the SOAP 1.2 Body for the NF-e web services. Requests and results share the element names
 * nfeDadosMsg and nfeResultMsg, so each property is told apart only by its service namespace:
 * NFeAutorizacao4, NFeStatusServico4, NFeRecepcaoEvento4 or NFeInutilizacao4. On deserialization
 * only the property matching the incoming namespace is filled. On serialization null properties
 * are left out, so a caller sets just the one for the service being called.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap
{
    [XmlRoot(ElementName = "Body", Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    public class Body
    {
        [XmlElement(ElementName = "nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public NfeAutorizacaoLoteResult nfeAutorizacaoLoteResult { get; set; }

        [XmlElement(ElementName = "nfeDadosMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public DadosMensagem nfeDadosMsgAutorizacao { get; set; }

        [XmlElement(ElementName = "nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4")]
        public NfeStatusServicoNf2Result nfeStatusServicoNF2Result { get; set; }

        [XmlElement(ElementName = "nfeDadosMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4")]
        public DadosMensagem nfeDadosMsgStatusServico { get; set; }

        [XmlElement(ElementName = "nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4")]
        public NfeRecepcaoEventoResult nfeRecepcaoEventoResult { get; set; }

        [XmlElement(ElementName = "nfeDadosMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4")]
        public DadosMensagem nfeDadosMsgCancelamento { get; set; }

        [XmlElement(ElementName = "nfeDadosMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
        public DadosMensagem nfeDadosMsgInutilizacao { get; set; }

        [XmlElement(ElementName = "nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
        public NfeInutilizacaoResult NfeInutilizacaoResult { get; set; }
    }

    /// <summary>
    /// Request payload wrapper whose four children are all optional and sit in the plain NF-e
    /// namespace, so only the one that was set appears inside nfeDadosMsg.
    /// </summary>
    public class DadosMensagem
    {
        [XmlElement(ElementName = "enviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public EnviNFe enviNFe { get; set; }

        [XmlElement(ElementName = "envEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public Eventos.EnvEvento envEvento { get; set; }

        [XmlElement(ElementName = "consStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public ConsStatServ consStatServ { get; set; }

        [XmlElement(ElementName = "inutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public InutNFe inutNFe { get; set; }
    }
}
