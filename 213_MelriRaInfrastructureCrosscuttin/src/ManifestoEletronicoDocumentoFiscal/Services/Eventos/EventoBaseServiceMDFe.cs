/*
 * Shared send-and-handle pipeline for MDF-e services. The constructor stores the inputs, creates a
 * GeradorArquivos for the issuer's CPF/CNPJ, and validates the certificate and internet
 * connection, so construction itself can throw. EnviarXml builds a WebserviceMDFe and resolves the
 * service and operation names from ServicoMDFe. It serializes Envio through ValidadorMDFe, sends
 * it through the overridable ExecutarEnvioXmlWebservice, and deserializes the reply into Retorno.
 * It then calls the subclass's ProcessarRetorno.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    using System;
    using System.Globalization;
    using Exceptions;
    using Util.Configuracoes;
    using Util;
    using Webservices;
    using Enderecadores;
    using Enums;
    using Validacoes;
    using Helper;

    public abstract class EventoBaseServiceMDFe<TEnvio, TRetorno>
    {
        protected GeradorArquivos GeradorArquivos;

        protected Configuracao Configuracao { get; }

        protected TEnvio Envio { get; }

        protected TRetorno Retorno { get; private set; }

        protected WebserviceMDFe Webservice { get; private set; }

        protected ServicoMDFe ServicoMDFe { get; }

        protected EventoBaseServiceMDFe(Configuracao configuracao, TEnvio envio, ServicoMDFe servicoMDFe)
        {
            Envio = envio;
            ServicoMDFe = servicoMDFe;
            Configuracao = configuracao;
            // Iniciar reads Configuracao, so the assignments above must come before it.
            Iniciar();
            Validar();
        }

        private void Iniciar()
        {
            GeradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente);
        }

        private void Validar()
        {
            Configuracao.CertificadoDigital.Validar();
            ConexaoInternet.Validar();
        }

        public virtual void EnviarXml()
        {
            // A new web service object is created on every call, so repeated EnviarXml calls, such
            // as the duplicate re-query, start fresh.
            Webservice = new WebserviceMDFe(Configuracao, ServicoMDFe);
            Webservice.CriarServico(new EnderecadorNomeServicoMDFe(ServicoMDFe).DefinirNomeServico(), 6000);
            Webservice.SetarMetodo(new EnderecadorNomeMetodoMDFe(ServicoMDFe).DefinirNomeMetodo());

            // ValidarXml both validates and returns the XmlDocument that is sent.
            var arquivoXmlEnvio = new ValidadorMDFe<TEnvio>(Envio).ValidarXml();
            var node = ExecutarEnvioXmlWebservice(arquivoXmlEnvio);

            var retornoString = node.OuterXml;
            // Retorno is overwritten on each send. ObterRetorno gives the type's default until the
            // first EnviarXml.
            Retorno = retornoString.StringXmlToObject<TRetorno>();

            ProcessarRetorno();
        }

        protected virtual System.Xml.XmlNode ExecutarEnvioXmlWebservice(System.Xml.XmlDocument arquivoXmlEnvio)
        {
            return Webservice.Executar(arquivoXmlEnvio);
        }

        protected Exception Rejeicao(int cStat, string motivo)
        {
            // This throws instead of returning, with a message such as "539 - motivo." formatted
            // in invariant culture.
            throw new MDFeRejeicaoException($"{cStat.ToString(CultureInfo.InvariantCulture)} - " + $"{motivo}.");
        }

        protected abstract void ProcessarRetorno();

        public TRetorno ObterRetorno()
        {
            return Retorno;
        }
    }
}
