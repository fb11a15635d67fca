/*
 * Builds a SOAP 1.2 client proxy at runtime from a web service's WSDL. The constructor resolves
 * the address with WebserviceEnderecador, fetches the adjusted WSDL through WebserviceClient and
 * parses it into ServiceDescription. It then generates C# code from that description and compiles
 * the code into an in-memory assembly. Derived classes create instances of types from that
 * assembly with CriarObjeto and set their properties with SetProperty.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web.Services.Description;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using Microsoft.CSharp;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Webservices
{
    public abstract class WebserviceBase
    {
        protected WebserviceBase(ConfiguracaoNfe configuracaoNfe, ServicoNFe servicoNFe)
        {
            // Order matters: GerarClasse reads ServiceDescription, which Inicializar fills.
            Inicializar(configuracaoNfe, servicoNFe);
            GerarClasse();
        }

        protected Assembly ServiceAssemby { get; set; }
        protected ServiceDescription ServiceDescription { get; set; }

        private void Inicializar(ConfiguracaoNfe configuracaoNfe, ServicoNFe servicoNfe)
        {
            var enderecoWebservice = new WebserviceEnderecador(configuracaoNfe).ObterWebservice(servicoNfe);
            var client = new WebserviceClient(configuracaoNfe, servicoNfe);

            var stream = client.CreateWebservice(enderecoWebservice);
            if (stream == null)
            {
                throw new Exception("Não foi possível se conectar com o webservice.");
            }

            ServiceDescription = ServiceDescription.Read(stream);
        }

        private void GerarClasse()
        {
            using (var stringWriter = new StringWriter(CultureInfo.CurrentCulture))
            {
                var compile = new CSharpCodeProvider();
                compile.GenerateCodeFromNamespace(GerarGrafo(), stringWriter, null);

                var arquivo = stringWriter.ToString();
                // CriarObjeto later searches the assembly taken from these compiler results for
                // proxy types.
                var erros = compile.CompileAssemblyFromSource(ParametroCompilacao(), arquivo);
                ServiceAssemby = erros.CompiledAssembly;
            }
        }

        protected CodeNamespace GerarGrafo()
        {
            // Only the SOAP 1.2 bindings of the description are imported.
            var importer = new ServiceDescriptionImporter
            {
                ProtocolName = "Soap12"
            };
            importer.AddServiceDescription(ServiceDescription, null, null);

            importer.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;

            // The namespace has no name, so generated proxy types sit in the global namespace and
            // CriarObjeto finds them by their bare class name.
            var codeNamespace = new CodeNamespace();
            var codeCompileUnit = new CodeCompileUnit();
            codeCompileUnit.Namespaces.Add(codeNamespace);

            importer.Import(codeNamespace, codeCompileUnit);
            return codeNamespace;
        }

        protected CompilerParameters ParametroCompilacao()
        {
            // References the framework assemblies that the generated proxy code needs. The result
            // is kept in memory as a library, not written as an executable.
            return new CompilerParameters(new[] { "System.dll", "System.Xml.dll", "System.Web.Services.dll", "System.Data.dll" })
            {
                GenerateExecutable = false,
                GenerateInMemory = true,
                TreatWarningsAsErrors = false,
                WarningLevel = 4
            };
        }

        protected object CriarObjeto(string nomeClasse)
        {
            // An unknown class name makes GetType return null, and Activator.CreateInstance then
            // throws.
            return Activator.CreateInstance(ServiceAssemby.GetType(nomeClasse));
        }

        protected void SetProperty(object instance, string nomePropriedade, object valor)
        {
            // Empty property names and null values are skipped silently. A name that is not a
            // public instance property makes GetProperty return null, and the SetValue call then
            // throws.
            if (string.IsNullOrEmpty(nomePropriedade) || valor == null)
            {
                return;
            }

            instance.GetType().GetProperty(nomePropriedade, BindingFlags.Public | BindingFlags.Instance).SetValue(instance, valor, null);
        }
    }
}
