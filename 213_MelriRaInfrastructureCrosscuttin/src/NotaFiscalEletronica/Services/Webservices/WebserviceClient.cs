/*
 * Downloads a WSDL using the client certificate and proxy from ConfiguracaoNfe, then rewrites it
 * into a form the runtime proxy generator consumes. CreateWebservice inlines imported schemas into
 * the types section and replaces message contents with xs:any. It also points the SOAP 1.2 address
 * at the requested URL and returns the result as a UTF-8 stream. Every download it makes goes
 * through GetWebRequest, which first sets the process-wide TLS version for the configured service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Webservices
{
    public class WebserviceClient : WebClient
    {
        private readonly ConfiguracaoNfe _configuracaoNfe;
        private readonly ServicoNFe _servicoNfe;

        public WebserviceClient(ConfiguracaoNfe configuracaoNfe, ServicoNFe servicoNfe)
        {
            _configuracaoNfe = configuracaoNfe;
            _servicoNfe = servicoNfe;
        }

        public Stream CreateWebservice(string enderecoWebservice)
        {
            var conteudo = DownloadString(enderecoWebservice);

            var xml = new XmlDocument();
            xml.LoadXml(conteudo);

            // Matches every element whose qualified name contains "import", whatever its prefix.
            // Only the ones with a schemaLocation attribute are downloaded.
            var schemas = xml.SelectNodes("//*[contains(name(), 'import')]");
            if (schemas != null && schemas.Count != 0)
            {
                var listSchemasLoad = new List<XmlDocumentFragment>();
                foreach (XmlNode nodeSchemaLocation in schemas)
                {
                    var schemaLoad = new XmlDocument();
                    var schemaFragment = xml.CreateDocumentFragment();
                    var schemaLocationAttr = nodeSchemaLocation.Attributes.GetNamedItem("schemaLocation");
                    if (schemaLocationAttr != null)
                    {
                        schemaLoad.LoadXml(DownloadString(schemaLocationAttr.Value));
                        // Keeps the first element whose name contains "schema" in the downloaded
                        // document. It is wrapped in a fragment owned by the WSDL document so it
                        // can be appended there.
                        schemaFragment.InnerXml = schemaLoad.SelectSingleNode("//*[contains(name(), 'schema')]").OuterXml;
                        listSchemasLoad.Add(schemaFragment);
                    }
                }

                if (listSchemasLoad.Count > 0)
                {
                    var nodeTypes = xml.SelectSingleNode("//*[contains(name(), 'types')]");
                    // RemoveAll drops the existing children and attributes of the types element,
                    // so the imports are replaced by the inline copies.
                    nodeTypes.RemoveAll();

                    foreach (var nodeSchema in listSchemasLoad)
                    {
                        nodeTypes.AppendChild(nodeSchema);
                    }
                }
            }

            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
            foreach (XmlNode nodeSchemaChild in xml.SelectNodes("//xs:schema/*", nsmgr))
            {
                var nameAttr = nodeSchemaChild.Attributes.GetNamedItem("name");
                // The null check is true whenever a name attribute exists, so children without one
                // are never skipped. These three named items keep their declared content.
                if (nameAttr?.Value.Equals("nfeCabecMsg") != null && nameAttr.Value.Equals("nfeCabecMsg"))
                {
                    continue;
                }

                if (nameAttr?.Value.Equals("nfeDistDFeInteresse") != null && nameAttr.Value.Equals("nfeDistDFeInteresse"))
                {
                    continue;
                }

                if (nameAttr?.Value.Equals("nfeDistDFeInteresseResponse") != null && nameAttr.Value.Equals("nfeDistDFeInteresseResponse"))
                {
                    continue;
                }

                // A top-level complexType is used directly; for other children, such as an element
                // wrapping a complexType, the first child is taken. Only the first child of the
                // sequence becomes a bare xs:any, so generated members carry raw XML, which fits
                // Executar's XmlNode cast.
                var complexType = nodeSchemaChild.LocalName.Equals("complexType") ? nodeSchemaChild : nodeSchemaChild.FirstChild;
                var sequence = complexType?.FirstChild;
                var any = sequence?.FirstChild;

                if (any != null)
                {
                    var newAny = xml.CreateNode(XmlNodeType.Element, "xs:any", "http://www.w3.org/2001/XMLSchema");
                    sequence.ReplaceChild(newAny, any);
                }
            }

            // The element is found by the literal qualified name, so a WSDL that uses another
            // prefix for SOAP 1.2 has no match and is rejected.
            var filho = xml.GetElementsByTagName("soap12:address").Item(0);
            if (filho == null)
            {
                throw new Exception("Webservice com estrutura inválida.");
            }

            // Removing "?wsdl" turns the download URL into the endpoint that the generated proxy
            // will post to.
            filho.Attributes.GetNamedItem("location").Value = enderecoWebservice.Replace("?wsdl", string.Empty);
            return new MemoryStream(Encoding.UTF8.GetBytes(xml.OuterXml));
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // Setting ServicePointManager.SecurityProtocol here affects every connection in the
            // process, not only this client's.
            ConfigurarServicePointManager();

            var request = (HttpWebRequest)base.GetWebRequest(address);
            request.ClientCertificates.Add(_configuracaoNfe.CertificadoDigital.Certificado);
            // The default proxy is kept when none is configured.
            request.Proxy = _configuracaoNfe.Proxy ?? request.Proxy;
            return request;
        }

        private void ConfigurarServicePointManager()
        {
            switch (_servicoNfe)
            {
                case ServicoNFe.EventoManifestacaoDestinatario:
                case ServicoNFe.DistribuicaoInformacoesDFe:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                    break;

				default:
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
					break;
			}
        }
    }
}
