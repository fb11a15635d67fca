/*
 * Calls an operation on a SOAP proxy class that WebserviceBase compiled from the service's WSDL,
 * doing every step through reflection. Callers create the proxy instance with CriarServico, name
 * the operation with SetarMetodo, and then call Executar. Executar fails unless both of the
 * earlier calls were made. The certificate and proxy settings come from the ConfiguracaoNfe passed
 * to the constructor.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Webservices
{
    public class Webservice : WebserviceBase
    {
        /// <summary>
        /// The base constructor downloads the WSDL and compiles the proxy assembly before these two
        /// properties are assigned.
        /// </summary>
        public Webservice(ConfiguracaoNfe configuracaoNfe, ServicoNFe servicoNfe)
            : base(configuracaoNfe, servicoNfe)
        {
            CertificadoDigital = configuracaoNfe.CertificadoDigital;
            Proxy = configuracaoNfe.Proxy;
        }

        protected CertificadoDigital CertificadoDigital { get; set; }

        protected object Servico { get; set; }
        protected string Metodo { get; set; }

        protected System.Net.IWebProxy Proxy { get; }

        /// <summary>
        /// servico is the generated class name. timeout is written to the instance's Timeout
        /// property, and Proxy is written only when one is configured.
        /// </summary>
        public void CriarServico(string servico, int timeout = 6000)
        {
            Servico = CriarObjeto(servico);
            SetProperty(Servico, "Timeout", timeout);
            if (Proxy != null)
            {
                SetProperty(Servico, "Proxy", Proxy);
            }
        }

        public void SetarMetodo(string metodo)
        {
            Metodo = metodo;
        }

        public XmlNode Executar(params object[] parametros)
        {
            var type = Servico.GetType();
            // Before the operation is invoked, the client certificate is attached through the
            // instance's ClientCertificates property.
            var clientCertificates = type.InvokeMember("ClientCertificates", BindingFlags.GetProperty, null, Servico, new object[] { });
            clientCertificates.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, clientCertificates, new object[] { CertificadoDigital.Certificado });

            // Takes the first public method whose name equals Metodo, ignoring case. The result is
            // cast to XmlNode, so the chosen method must return one.
            var metodo = type.GetMethods().FirstOrDefault(m => m.Name.Equals(Metodo, StringComparison.OrdinalIgnoreCase));

            if (HelperObject.IsNull(metodo))
            {
                throw new Exception("Método não encontrado no WebService.");
            }

            return (XmlNode)metodo.Invoke(Servico, parametros);
        }
    }
}
