/*
 * Base class for each request to the tax authority's web services, shared by the event, batch,
 * voiding and distribution services. The constructor stores the request, creates a default reply
 * and checks the certificate and internet connection. EnviarXml then sets the service and method
 * names, validates the XML against the schema, adjusts it for state 41, sends it, logs both XML
 * texts and passes the reply to the subclass's ProcessarRetorno. Subclasses that need to sign
 * override EnviarXml, sign, and then call the base.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Exceptions;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos.Enderecadores;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Validacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Webservices;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
    public abstract class EventoBaseService<TEnvio, TRetorno>
    {
        protected GeradorArquivos GeradorArquivos;
        protected ConfiguracaoNfe Configuracao { get; set; }
        protected TEnvio Envio { get; set; }
        protected TRetorno Retorno { get; set; }
        protected Webservice Webservice { get; set; }
        protected ServicoNFe ServicoNFe { get; set; }

        protected string UltimoArquivoXmlEnvio { get; set; }
        protected string UltimoArquivoXmlRetorno { get; set; }

        /// <summary>
        /// Configuracao has to be set before Iniciar, which reads CpfCnpjEmitente. The checks in
        /// Validar throw from the constructor, before any send.
        /// </summary>
        protected EventoBaseService(ConfiguracaoNfe configuracao, TEnvio envio, ServicoNFe servicoNFe)
        {
            Envio = envio;
            ServicoNFe = servicoNFe;
            Configuracao = configuracao;
            Iniciar();
            Validar();
        }
        
        private void Iniciar()
        {
            // Retorno holds a fresh instance before any reply arrives, which needs a parameterless
            // constructor on TRetorno. The catch blocks in subclasses read it even when parsing
            // fails.
            Retorno = (TRetorno)Activator.CreateInstance(typeof(TRetorno));
            GeradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente);
        }

        private void Validar()
        {
            Configuracao.CertificadoDigital.Validar();
            ConexaoInternet.Validar();
        }

        public virtual void EnviarXml()
        {
            Webservice = new Webservice(Configuracao, ServicoNFe);

            // The service name comes from EnderecadorNomeServico, and the value 15000 is passed
            // with it.
            Webservice.CriarServico(new EnderecadorNomeServico(Configuracao, ServicoNFe)
                .DefinirNomeServico(), 15000);

            Webservice.SetarMetodo(new EnderecadorNomeMetodo(Configuracao, ServicoNFe)
                .DefinirNomeMetodo());

            XmlDocument arquivoXmlEnvio;
            try {
                // If the schema check fails, the serialized request is written to
                // erro_validacao_schemas.err and the original exception is rethrown.
                arquivoXmlEnvio = new Validador<TEnvio>(Envio).ValidarXml();
            }
            catch (Exception) {
                var conteudoEnvio = HelperXml.GerarArquivo(Envio);
                GeradorArquivos.GerarArquivoDeErros("erro_validacao_schemas.err", conteudoEnvio);
                throw;
            }
            
            var xmlNormatizado = VerificarParana(arquivoXmlEnvio);

            var retorno = ExecutarEnvioXmlWebservice(xmlNormatizado);

            // This is only set after a successful send. If the send throws, the getter keeps
            // returning the previous value.
            UltimoArquivoXmlEnvio = xmlNormatizado.InnerXml;
            var log = new GerarLog();
            log.GravarLog($"--XML enviado:\n {UltimoArquivoXmlEnvio}");

            if (retorno == null)
            {
                throw new Exception("Não foi possível obter o objeto de resposta do serviço solicitado.");
            }

            UltimoArquivoXmlRetorno = retorno.OuterXml;
            log.GravarLog($"--XML retornado:\n {UltimoArquivoXmlRetorno}");

            // This test hook applies only to the plain batch send. It throws after the reply has
            // been logged but before ProcessarRetorno runs.
            if (ServicoNFe == ServicoNFe.EnviarLoteNFe && AmbienteTeste.SimularErroAposEnvioXml())
            {
                throw new Exception();
            }

            ProcessarRetorno(UltimoArquivoXmlRetorno);
        }

        protected virtual XmlNode ExecutarEnvioXmlWebservice(XmlDocument arquivoXmlEnvio)
        {
            return Webservice.Executar(arquivoXmlEnvio);
        }

        /// <summary>
        /// Only state code 41 changes the document. All other codes get the same instance back.
        /// </summary>
        private XmlDocument VerificarParana(XmlDocument arquivo)
        {
            return Configuracao.CodigoUfEmitente.Equals(41)
                ? AdicionarNameSpaceComoAtributo(arquivo)
                : arquivo;
        }

        /// <summary>
        /// Round-trips through XDocument, adding a literal xmlns attribute to every NFe element in
        /// the portalfiscal namespace, and builds a new XmlDocument from the result.
        /// </summary>
        private XmlDocument AdicionarNameSpaceComoAtributo(XmlDocument arquivo)
        {
           var xDocument = XDocument.Load(new XmlNodeReader(arquivo));
            foreach (var elemento in xDocument.Descendants("{http://www.portalfiscal.inf.br/nfe}NFe").Select(elemento => elemento))
                elemento.Add(new XAttribute("xmlns", "http://www.portalfiscal.inf.br/nfe"));

           var document = new XmlDocument();
           using (var xmlReader = xDocument.CreateReader())
           {
               document.Load(xmlReader);
           }

           return document;
        }

        /// <summary>
        /// Always throws and never returns. For example, Rejeicao(215, "Falha") throws
        /// NFeRejeicaoException with the message "215 - Falha.".
        /// </summary>
        protected Exception Rejeicao(int cStat, string motivo)
        {
            throw new NFeRejeicaoException(string.Format("{0} - ", cStat.ToString(CultureInfo.InvariantCulture)) + string.Format("{0}.", motivo));
        }

        protected abstract void ProcessarRetorno(string arquivoXml);

        /// <summary>
        /// Before EnviarXml finishes, this returns the default instance made in Iniciar.
        /// </summary>
        public TRetorno ObterRetorno()
        {
            return Retorno;
        }

        public string ObterUltimoArquivoXmlEnvio()
        {
            return UltimoArquivoXmlEnvio;
        }

        public string ObterUltimoArquivoXmlRetorno()
        {
            return UltimoArquivoXmlRetorno;
        }
    }
}
