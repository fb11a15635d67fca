/*
 * Calls an MDF-e SOAP service without a precompiled proxy. The constructor finds the endpoint and
 * downloads its WSDL through WebserviceClientMDFe. It turns the WSDL into C# client source with
 * ServiceDescriptionImporter and compiles that source into an in-memory assembly, a fresh one for
 * each instance. Callers then build objects from that assembly by reflection. CriarCabecalho, if
 * used, must come before CriarServico so the header gets attached, and CriarServico and
 * SetarMetodo must both precede Executar, which adds the client certificate and invokes the named
 * operation.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Webservices
{
    public class WebserviceMDFe
    {
        protected CertificadoDigital CertificadoDigital { get; set; }
        protected object CabecalhoMensagem { get; set; }
        protected object Servico { get; set; }
        protected string Metodo { get; set; }

        /// <summary>
        /// Filled by GerarClasse; CriarObjeto looks up every header and client type in this
        /// assembly.
        /// </summary>
        protected Assembly ServiceAssemby { get; set; }
        protected ServiceDescription ServiceDescription { get; set; }
        protected IWebProxy Proxy { get; }

        /// <summary>
        /// The order matters: Inicializar must set ServiceDescription before GerarClasse imports
        /// it.
        /// </summary>
        public WebserviceMDFe(Configuracao configuracao, ServicoMDFe servicoMDFe)
        {
            CertificadoDigital = configuracao.CertificadoDigital;
            Proxy = configuracao.Proxy;
            Inicializar(configuracao, servicoMDFe);
            GerarClasse();
        }

        private void Inicializar(Configuracao configuracao, ServicoMDFe servicoMDFe)
        {
            var enderecador = new WebserviceEnderecadorMDFe(configuracao);
            var endereco = enderecador.ObterWebservice(servicoMDFe);

            var client = new WebserviceClientMDFe(configuracao);
            var stream = client.CreateWebservice(endereco);

            if (stream == null)
                throw new Exception("Não foi possível se conectar com o webservice.");

            // The stream is parsed as a WSDL document, and any failure to read it propagates out
            // of the constructor.
            ServiceDescription = System.Web.Services.Description.ServiceDescription.Read(stream);
        }

        public void CriarCabecalho(CabecalhoMensagem cabecalhoMensagem)
        {
            if (cabecalhoMensagem == null)
                return;

            CabecalhoMensagem = CriarObjeto(cabecalhoMensagem.NomeCabecalho);

            // cUF is set as text formatted with the invariant culture. SetProperty skips a null
            // Versao, which leaves versaoDados unset.
            SetProperty(CabecalhoMensagem, "cUF", cabecalhoMensagem.CodigoUf.ToString(CultureInfo.InvariantCulture));
            SetProperty(CabecalhoMensagem, "versaoDados", cabecalhoMensagem.Versao);
        }

        public void CriarServico(string servico, int timeout = 6000)
        {
            Servico = CriarObjeto(servico);

            // timeout goes to the generated client's Timeout, which is in milliseconds for
            // ServiceDescriptionImporter proxies, so the default of 6000 is six seconds.
            SetProperty(Servico, "Timeout", timeout);

            if (Proxy != null)
            {
                SetProperty(Servico, "Proxy", Proxy);
            }

            if (CabecalhoMensagem != null)
            {
                // Property names match by substring, so the first property whose name contains
                // mdfeCabecMsg receives the header.
                SetProperty(Servico, "mdfeCabecMsg", CabecalhoMensagem);
            }
        }

        public void SetarMetodo(string metodo)
        {
            Metodo = metodo;
        }

        public XmlNode Executar(params object[] parametros)
        {
            var type = Servico.GetType();

            //adiciona certificado de cliente digital na requisição
            var clientCertificates = type.InvokeMember("ClientCertificates", BindingFlags.GetProperty, null, Servico, new object[] { });
            // The certificate is added through reflection because the client type exists only in
            // the generated assembly.
            clientCertificates.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, clientCertificates, new object[] { CertificadoDigital.Certificado });

            // The match ignores case and takes the first public method with that name, so
            // overloads are not told apart.
            var methodInfo = type.GetMethods().FirstOrDefault(m => string.Equals(m.Name, Metodo, StringComparison.OrdinalIgnoreCase));

            if (HelperObject.IsNull(methodInfo))
                throw new Exception("Método não encontrado no WebService.");

            // The parameters must fit the method's signature. The result is cast to XmlNode, so an
            // operation that returns another type throws InvalidCastException.
            return (XmlNode)methodInfo.Invoke(Servico, parametros);
        }
        
        private void GerarClasse()
        {
            using (var sw = new StringWriter(CultureInfo.CurrentCulture))
            {
                var csharpCodeProvider = new Microsoft.CSharp.CSharpCodeProvider();
                csharpCodeProvider.GenerateCodeFromNamespace(GerarGrafo(), sw, null);
                var source = sw.ToString();
                var compileResults = csharpCodeProvider.CompileAssemblyFromSource(ParametroCompilacao(), source);
                ServiceAssemby = compileResults.CompiledAssembly;
            }
        }

        protected CodeNamespace GerarGrafo()
        {
            var serviceDescriptionImporter = new ServiceDescriptionImporter();
            serviceDescriptionImporter.AddServiceDescription(ServiceDescription, string.Empty, string.Empty);
            // GenerateProperties makes the importer emit properties rather than public fields, and
            // SetProperty needs that because it searches only properties.
            serviceDescriptionImporter.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;

            var nameSpace = new CodeNamespace();
            var compileUnit = new CodeCompileUnit();
            compileUnit.Namespaces.Add(nameSpace);

            // Import fills nameSpace with the proxy and message types that the WSDL describes.
            serviceDescriptionImporter.Import(nameSpace, compileUnit);

            return nameSpace;
        }

        protected CompilerParameters ParametroCompilacao()
        {
            // The generated source is compiled against these four framework assemblies only.
            // GenerateInMemory loads the result without writing an output file.
            var compilerParameters = new CompilerParameters(new[] { "System.dll", "System.Xml.dll", "System.Web.Services.dll", "System.Data.dll" })
            {
                GenerateExecutable = false,
                GenerateInMemory = true,
                TreatWarningsAsErrors = false,
                WarningLevel = 4
            };

            return compilerParameters;
        }

        protected object CriarObjeto(string nomeClasse)
        {
            // The substring match runs in reverse: a type is chosen when its lowercased name
            // occurs inside the requested name. Requesting "ServicoSoap12" would pick a type named
            // "ServicoSoap" if that type is listed first. If nothing matches, CreateInstance
            // receives null and throws ArgumentNullException.
            var type = ServiceAssemby.DefinedTypes.FirstOrDefault(x => nomeClasse.ToLower().Contains(x.Name.ToLower()));
            return Activator.CreateInstance(type);
        }

        protected void SetProperty(object instance, string nomePropriedade, object valor)
        {
            if (string.IsNullOrEmpty(nomePropriedade) || valor == null)
                return;

            // If no public instance property name contains nomePropriedade, FirstOrDefault returns
            // null and the SetValue call throws NullReferenceException. Null values and empty
            // names are skipped silently instead.
            instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name.Contains(nomePropriedade))
                                                                                                .SetValue(instance, valor, null);
        }
    }
}
