/*
 * Base of every CT-e web-service call. The constructor stores the request and then checks the
 * certificate and the internet connection, so a failed check throws before any call is made.
 * EnviarXml builds the client from the service and method names the addressers give, serializes
 * Envio, sends it and parses the reply into TRetorno. It then hands control to the subclass's
 * ProcessarRetorno. Until EnviarXml has run, Retorno and Webservice are null, so ObterRetorno and
 * ObterEnderecoQrCode return null.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos
{
    using System;
    using System.Globalization;
    using System.Xml;
    using Enderecadores;
    using Enums;
    using Exceptions;
    using Helper;
    using Util;
    using Util.Configuracoes;
    using Webservices;

    /// <summary>
    /// A call of a transport document (CT-e) web service, as the manifest's calls are built: the
    /// request is written as XML and sent to the method the addressers name, and the reply is read
    /// back and processed by the concrete service.
    /// </summary>
    public abstract class EventoBaseServiceCTe<TEnvio, TRetorno> : IEventoBaseServiceCTe<TRetorno>
    {
        protected GeradorArquivos GeradorArquivos;

        protected EventoBaseServiceCTe(Configuracao configuracao, TEnvio envio, ServicoCTe servicoCTe)
        {
            Envio = envio;
            ServicoCTe = servicoCTe;
            Configuracao = configuracao;
            GeradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente);
            // These checks run after the fields are set, and a failure in either one throws out of
            // the constructor, so no service object is created.
            Configuracao.CertificadoDigital.Validar();
            ConexaoInternet.Validar();
        }

        protected Configuracao Configuracao { get; }

        protected TEnvio Envio { get; }

        protected TRetorno Retorno { get; private set; }

        protected WebserviceCTe Webservice { get; private set; }

        protected ServicoCTe ServicoCTe { get; }

        public virtual void EnviarXml()
        {
            Webservice = new WebserviceCTe(Configuracao, ServicoCTe);
            Webservice.CriarServico(new EnderecadorNomeServicoCTe(Configuracao, ServicoCTe).DefinirNomeServico(), 6000);
            Webservice.SetarMetodo(new EnderecadorNomeMetodoCTe(ServicoCTe).DefinirNomeMetodo());

            var arquivoXmlEnvio = new XmlDocument();
            arquivoXmlEnvio.LoadXml(HelperXml.GerarArquivo(Envio));

            var retorno = Webservice.Executar(arquivoXmlEnvio);
            // On a null reply, Retorno is never set and ProcessarRetorno is not called.
            if (retorno == null)
            {
                throw new Exception("Não foi possível obter o objeto de resposta do serviço solicitado.");
            }

            // Retorno has to be assigned before ProcessarRetorno, because the subclasses read it
            // there.
            Retorno = (TRetorno)retorno.OuterXml.StringXmlToObject(typeof(TRetorno));

            ProcessarRetorno();
        }

        public string ObterEnderecoQrCode()
        {
            // Before EnviarXml has created the client, this returns null instead of throwing.
            return Webservice?.ObterEnderecoQrCode();
        }

        /// <summary>
        /// This never returns; it throws itself. For example, cStat 215 with motivo "x" gives the
        /// message "215 - x.", with the number formatted under the invariant culture.
        /// </summary>
        protected Exception Rejeicao(int cStat, string motivo)
        {
            throw new CTeRejeicaoException($"{cStat.ToString(CultureInfo.InvariantCulture)} - {motivo}.");
        }

        protected abstract void ProcessarRetorno();

        public TRetorno ObterRetorno()
        {
            return Retorno;
        }
    }
}
