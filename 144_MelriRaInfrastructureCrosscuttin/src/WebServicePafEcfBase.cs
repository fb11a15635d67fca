using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web.Services.Description;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    /// <summary>
    /// GerarProxyAssembly must run before GerarService, and both before Executar.
    /// </summary>
    public abstract class WebServicePafEcfBase
    {
        private Assembly _assembly = null; //Assembly gerado a partir do WebService
        private object _service = null; //Classe que faz a comunicação com o WebService        

        /// <summary>
        /// Informações do WebService 
        /// </summary>
        public abstract InformacaoServico Informacao { get; }   

        /// <summary>
        /// Método responsável por converter o XML do WebService em Assembly
        /// </summary>
        public void GerarProxyAssembly()
        {
            ServiceDescription sd = null;

            #region Ler do WebService as informações dos Métodos, Classes e Parâmetros 

            // Appending ?wsdl assumes Url has no query string of its own.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.Informacao.Url + "?wsdl");
            webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
            // Ten seconds for the whole description download; a timeout throws out of this method.
            webRequest.Timeout = 10000;
            using (Stream stream = webRequest.GetResponse().GetResponseStream())
            {
                //converte o stream em ServiceDescription
                sd = ServiceDescription.Read(stream);
            }

            #endregion

            #region Importar as informações do ServiceDescription e convertê-los em Assembly

            var sdi = new ServiceDescriptionImporter();
            //Configurar o protocolo            
            sdi.ProtocolName = "Soap12";
            sdi.Style = ServiceDescriptionImportStyle.Client;
            //Adicionando as informações do WebService
            sdi.AddServiceDescription(sd, null, null);
            sdi.CodeGenerationOptions = System.Xml.Serialization.CodeGenerationOptions.GenerateNewAsync;
            //Criar o namespace e o unit compile
            var cns = new System.CodeDom.CodeNamespace();
            var unit = new System.CodeDom.CodeCompileUnit();
            unit.Namespaces.Add(cns);
            //Importar
            ServiceDescriptionImportWarnings warning = sdi.Import(cns, unit);
            // A nonzero value means the description imported with warnings; the assembly is then
            // left unset and the service cannot be created later.
            if (warning == 0)
            {
                //Comando responsável por gerar o código fonte através do namespace configurado acima
                var codeProvider = new Microsoft.CSharp.CSharpCodeProvider();
                using (var writer = new StringWriter(System.Globalization.CultureInfo.CurrentCulture))
                {
                    codeProvider.GenerateCodeFromNamespace(cns, writer, new CodeGeneratorOptions());

                    var compilerparams = new CompilerParameters(new string[]
                    {
                        "System.Web.Services.dll",
                        "System.Xml.dll"
                    })
                    {
                        GenerateExecutable = false,
                        GenerateInMemory = true,
                        TreatWarningsAsErrors = false
                    };

                    //Compila e cria o Assembly
                    CompilerResults res = codeProvider.CompileAssemblyFromDom(compilerparams, unit);

                    //Assembly gerado a partir do WebService
                    _assembly = res.CompiledAssembly;
                }
            }        

            #endregion
        }

        /// <summary>
        /// Instancia o WebService a partir do Assembly
        /// </summary>
        protected void GerarService()
        {
            // Informacao.Descricao must be the full type name of the generated proxy class;
            // CreateInstance returns null when no type matches, and the later calls then report
            // the service as not instantiated.
            _service = _assembly.CreateInstance(Informacao.Descricao);
        }

        /// <summary>
        /// Executa o método do WebService e converte o XML retornado pelo WebService no tipo T
        /// </summary>
        /// <param name="metodo">Métodoque será executado do WebService</param>
        /// <param name="parametros">Parâmetro do método</param>
        /// <returns>T</returns>
        protected T Executar<T>(string metodo, params object[] parametros)
        {
            if (_service == null)
            {
                throw new Exception("Serviço não pôde ser instanciado! Verifique a conexão com a internet.");
            }

            // The reply text is parsed as XML into T; a reply that is not valid XML for T fails
            // here rather than returning a partial object.
            var ret = HelperXml.StringXmlToObject(Executar(metodo, parametros), typeof (T));

            return (T) ret;
        }

        /// <summary>
        /// Executa o método do WebService retorna em string o XML retornado pelo WebService
        /// </summary>
        /// <param name="metodo">Métodoque será executado do WebService</param>
        /// <param name="parametros">Parâmetro do método</param>
        /// <returns>string</returns>
        protected string Executar(string metodo, params object[] parametros)
        {
            if (_service == null)
            {
                throw new Exception("Serviço não pôde ser instanciado! Verifique a conexão com a internet.");
            }

            // Lookup is by name only: GetMethod returns null for an unknown name and throws when
            // the name is overloaded, and the arguments must match the generated proxy's parameter
            // types.
            object ret = _service.GetType().GetMethod(metodo).Invoke(_service, parametros);            
            // A void operation or a null reply makes ret null, so ToString throws here.
            return ret.ToString();
        }
    }
}
