using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Xml;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Webservices
{
    public class WebserviceClientCTe : WebClient
    {
        private readonly Configuracao _configuracao;

        public WebserviceClientCTe(Configuracao configuracao)
        {
            _configuracao = configuracao;
        }

        public Stream CreateWebservice(string enderecoWebservice)
        {
            // The description is downloaded through GetWebRequest below, so the client certificate
            // is already sent on this request.
            var webserviceXml = DownloadString(enderecoWebservice);

            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(webserviceXml);

            var xmlElementSoap12 = xmlDocument.GetElementsByTagName("soap12:address");
            // Points the first soap12 address at the given URL without "?wsdl"; a description with
            // no soap12:address makes Item(0) null and this line throws.
            xmlElementSoap12.Item(0).Attributes.GetNamedItem("location").Value =
                enderecoWebservice.Replace("?wsdl", string.Empty);

            return new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument.OuterXml));
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            ConfigurarServicePointManager();

            var request = (HttpWebRequest)base.GetWebRequest(address);
            request.ClientCertificates.Add(_configuracao.CertificadoDigital.Certificado);
            // The per-request callback accepts a server certificate only when there are no policy
            // errors.
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            // A configured proxy replaces the default; when none is set, the default proxy stays.
            request.Proxy = _configuracao.Proxy ?? request.Proxy;

            return request;
        }

        private void ConfigurarServicePointManager()
        {
            // This adds a handler to the process-wide callback on every request, so handlers pile
            // up and other clients in the process are affected.
            ServicePointManager.ServerCertificateValidationCallback +=
                (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            // Sets the process-wide protocol to TLS 1.2 only, replacing any other value set
            // elsewhere.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
    }
}
