/*
 * Builds a SOAP client at run time for a CTe web service and calls it through reflection. The
 * constructor resolves the service address and downloads its WSDL into ServiceDescription. It
 * turns that into C# proxy source and compiles it in memory into ServiceAssemby, and it also
 * resolves the QR code address. Callers then choose a proxy class with CriarServico and a method
 * name with SetarMetodo, and call Executar, which attaches the client certificate and invokes that
 * method. Both Servico and Metodo must be set before Executar, which starts from
 * Servico.GetType().
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web.Services.Description;
using Microsoft.CSharp;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Webservices
{
    public class WebserviceCTe
    {
        protected CertificadoDigital CertificadoDigital { get; set; }
        protected object CabecalhoMensagem { get; set; }
        protected object Servico { get; set; }
        protected string Metodo { get; set; }
        protected Assembly ServiceAssemby { get; set; }
        protected ServiceDescription ServiceDescription { get; set; }
        protected IWebProxy Proxy { get; }

        /// <summary>
        /// Resolved once in the constructor for ServicoCTe.UrlQRCode, whatever service the instance
        /// was built for.
        /// </summary>
        private readonly string _enderecoQrCode;

        /// <summary>
        /// Inicializar must run before GerarClasse, because GerarGrafo reads the ServiceDescription
        /// that Inicializar fills.
        /// </summary>
        public WebserviceCTe(Configuracao configuracao, ServicoCTe servicoCTe)
        {
            CertificadoDigital = configuracao.CertificadoDigital;
            Proxy = configuracao.Proxy;
            Inicializar(configuracao, servicoCTe);
            GerarClasse();
            _enderecoQrCode = new WebserviceEnderecadorCTe(configuracao).ObterWebservice(ServicoCTe.UrlQRCode);
        }

        /// <summary>
        /// Maps the service to its address, fetches the WSDL stream through the client, and stops
        /// with an exception when no stream comes back, so GerarClasse never runs on an empty
        /// description.
        /// </summary>
        private void Inicializar(Configuracao configuracao, ServicoCTe servicoCTe)
        {
            var enderecador = new WebserviceEnderecadorCTe(configuracao);
            var endereco = enderecador.ObterWebservice(servicoCTe);

            var client = new WebserviceClientCTe(configuracao);

            var stream = client.CreateWebservice(endereco);
            if (stream == null)
            {
                throw new Exception("Não foi possível se conectar com o webservice.");
            }

            ServiceDescription = ServiceDescription.Read(stream);
        }

        public string ObterEnderecoQrCode()
        {
            return _enderecoQrCode;
        }

        /// <summary>
        /// The class is picked by CriarObjeto's name match, so the name passed must contain a type
        /// name from the compiled assembly. Timeout defaults to 6000, and the proxy is set only
        /// when the configuration provides one.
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

        /// <summary>
        /// Each call adds the certificate to the ClientCertificates collection of the current
        /// Servico again. The method is the first public method whose name equals Metodo ignoring
        /// case; without one an exception is thrown, and the web method's return value is cast to
        /// XmlNode.
        /// </summary>
        public XmlNode Executar(params object[] parametros)
        {
            var tipoClasse = Servico.GetType();

            var certificados = tipoClasse.InvokeMember("ClientCertificates", BindingFlags.GetProperty, null,
                Servico, new object[] { });

            certificados.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null,
                certificados, new object[] { CertificadoDigital.Certificado });

            var metodoExecutar = tipoClasse.GetMethods()
              .FirstOrDefault(m => string.Equals(m.Name, Metodo, StringComparison.OrdinalIgnoreCase));

            if (HelperObject.IsNull(metodoExecutar))
            {
                throw new Exception("Método não encontrado no WebService.");
            }

            return (XmlNode)metodoExecutar.Invoke(Servico, parametros);
        }

        /// <summary>
        /// Writes the imported namespace as C# source through CSharpCodeProvider, then compiles it
        /// with ParametroCompilacao and keeps CompiledAssembly as the assembly that CriarObjeto
        /// searches.
        /// </summary>
        private void GerarClasse()
        {
            using (StringWriter stringWriter = new StringWriter(CultureInfo.CurrentCulture))
            {

                CSharpCodeProvider prov = new CSharpCodeProvider();

                CodeNamespace cn = GerarGrafo();

                System.CodeDom.Compiler.CodeGeneratorOptions codeGeneratorOptions = null;

                prov.GenerateCodeFromNamespace(cn, stringWriter, codeGeneratorOptions);

                var sourceCode = stringWriter.ToString();

                var parameters = ParametroCompilacao();

                CompilerResults compile = prov.CompileAssemblyFromSource(parameters, sourceCode);

                ServiceAssemby = compile.CompiledAssembly;
            }

        }

        /// <summary>
        /// The description is added with an empty namespace and location. GenerateProperties makes
        /// the proxy types expose properties rather than public fields. The namespace is placed in
        /// the compile unit before Import fills it.
        /// </summary>
        protected CodeNamespace GerarGrafo()
        {
            ServiceDescriptionImporter descriptionImporter = new ServiceDescriptionImporter();

            descriptionImporter.AddServiceDescription(ServiceDescription, string.Empty, string.Empty);

            descriptionImporter.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;

            CodeNamespace codeNamespace = new CodeNamespace();

            CodeCompileUnit cu = new CodeCompileUnit();

            cu.Namespaces.Add(codeNamespace);

            descriptionImporter.Import(codeNamespace, cu);

            return codeNamespace;
        }

        /// <summary>
        /// The generated proxy needs only these framework assemblies. The output is a library kept
        /// in memory, and warnings do not fail the build.
        /// </summary>
        protected CompilerParameters ParametroCompilacao()
        {

            var parameters = new CompilerParameters(new string[]
            {
                "System.dll",
                "System.Xml.dll",
                "System.Web.Services.dll",
                "System.Data.dll"
            })
            {
                GenerateExecutable = false,
                GenerateInMemory = true,
                TreatWarningsAsErrors = false,
                WarningLevel = 4
            };

            return parameters;
        }

        /// <summary>
        /// Picks the first defined type whose lowercased name occurs inside the lowercased
        /// requested name. For example, a request for "ServicoX2" is matched by both "ServicoX" and
        /// "ServicoX2", and whichever comes first in DefinedTypes wins. Returns null when no type
        /// matches.
        /// </summary>
        protected object CriarObjeto(string nomeClasse)
        {
            var tipo = ServiceAssemby.DefinedTypes
                .FirstOrDefault(x => nomeClasse.ToLower().Contains(x.Name.ToLower()));

            if (tipo != null)
            {
                return Activator.CreateInstance(tipo);
            }

            return null;
        }

        /// <summary>
        /// Does nothing for an empty name or a null value, so a null Proxy is never assigned.
        /// Otherwise it sets the first public instance property whose name contains
        /// nomePropriedade, compared case-sensitively, so "Proxy" also matches any longer name that
        /// contains it.
        /// </summary>
        protected void SetProperty(object instance, string nomePropriedade, object valor)
        {
            if (string.IsNullOrEmpty(nomePropriedade) || valor == null)
            {
                return;
            }

            var propriedade = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name.Contains(nomePropriedade));

            propriedade.SetValue(instance, valor, null);
        }
    }
}
