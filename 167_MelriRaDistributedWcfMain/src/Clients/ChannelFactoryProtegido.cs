/*
 * Builds WCF client proxies over ClientCustomBinding with a chosen content encryption, and keeps
 * one set of credentials for every channel a given instance creates. Each channel gets a message
 * inspector whose events point back to this instance. Outgoing messages get the current
 * credentials added as a header. A reply whose body root is LogOnResponse replaces the stored
 * credentials with a copy that carries the element's text. Atualizar can swap in new credentials
 * later, and channels created earlier use them too, because the header is read from the field when
 * each message is sent.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Linq;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Bindings;
using MelriRa.Distributed.Wcf.Core.Encodings;
using MelriRa.Distributed.Wcf.Core.Inspectors;

namespace MelriRa.Distributed.Wcf.Main.Clients
{
    public class ChannelFactoryProtegido
    {
        private readonly EndPointWcf _endPoint;
        /// <summary>
        /// Not readonly because it is replaced both by Atualizar and by the handler for a
        /// LogOnResponse reply.
        /// </summary>
        private Credentials _credenciais;
        private readonly ContentEncryptionType _contentEncryption;
        private readonly object _sync = new object();

        public ChannelFactoryProtegido(EndPointWcf endPoint, Credentials credenciais, ContentEncryptionType contentEncryption)
        {
            _endPoint = endPoint;
            _credenciais = credenciais;
            _contentEncryption = contentEncryption;
        }

        public TContract CriarCanal<TContract>()
        {
            lock (_sync)
            {
                var clientMessageInspector = new ClientMessageInspector();
                clientMessageInspector.BeforeSendRequested += MessageInspectorOnBeforeSendRequested;
                clientMessageInspector.AfterReceiveReplied += MessageInspectorOnAfterReceiveReplied;
                // EhRespostaComToken is given to the inspector as its DeveInspecionarResposta
                // test.
                clientMessageInspector.DeveInspecionarResposta = EhRespostaComToken;

                string nomeContrato = typeof(TContract).Name;

                Binding binding;

                // Contract names containing any of these fragments, matched on the lowercased type
                // name, get twelve-hour open, receive, close and send timeouts. Every other
                // contract uses the binding exactly as ClientCustomBinding builds it.
                if (!nomeContrato.ToLower().Contains("arquivospedfiscal")
                    && !nomeContrato.ToLower().Contains("arquivoinventario")
                    && !nomeContrato.ToLower().Contains("demonstrativoresultado")
                    && !nomeContrato.ToLower().Contains("imendes")
                    && !nomeContrato.ToLower().Contains("arquivoefdcontribuicao")
                    && !nomeContrato.ToLower().Contains("geradorarquivocontabilidade")
                    && !nomeContrato.ToLower().Contains("arquivosintegra")
                    && !nomeContrato.ToLower().Contains("relacionamentocliente")
                    && !nomeContrato.ToLower().Contains("importacaoguiadafarmacia")
                    && !nomeContrato.ToLower().Contains("importacaoabcfarma"))
                {
                    binding = new ClientCustomBinding(_contentEncryption);
                }
                else
                {
                    binding = new ClientCustomBinding(_contentEncryption)
                    {
                        OpenTimeout = TimeSpan.FromHours(12),
                        ReceiveTimeout = TimeSpan.FromHours(12),
                        CloseTimeout = TimeSpan.FromHours(12),
                        SendTimeout = TimeSpan.FromHours(12),
                    };
                }
                var channelFactory = new ChannelFactory<TContract>(binding)
                {
                    Endpoint =
                    {
                        Behaviors =
                        {
                            clientMessageInspector
                        }
                    }
                };
                // The contract type name becomes the URL path under the endpoint's string form,
                // the same way the basic factory builds its address.
                return channelFactory.CreateChannel(new EndpointAddress(new Uri(String.Format("http://{0}/{1}", (object)_endPoint, (object)nomeContrato))));
            }
        }

        private void MessageInspectorOnBeforeSendRequested(object sender, MessageInspectorArgs messageInspectorArgs)
        {
            // _credenciais is read at send time, so the header reflects the latest Atualizar call
            // or LogOnResponse reply, even on channels created earlier.
            messageInspectorArgs.Message.Headers.Add(_credenciais.ToMessageHeader());
        }

        private static bool EhRespostaComToken(Message resposta)
        {
            var action = resposta.Headers.Action;
            // True when the reply has no Action at all, or when its Action ends with LogOnResponse
            // in any letter case.
            return string.IsNullOrEmpty(action) || action.EndsWith("LogOnResponse", StringComparison.OrdinalIgnoreCase);
        }

        private void MessageInspectorOnAfterReceiveReplied(object sender, MessageInspectorArgs messageInspectorArgs)
        {
            // Only the first node of the body is read, and it is cast to XElement. On a match, the
            // company id, user name and password are kept, and the element's combined text becomes
            // the fourth Credentials argument.
            var leitura = XNode.ReadFrom(messageInspectorArgs.Message.GetReaderAtBodyContents());
            var elemento = (XElement)leitura;
            if (elemento.Name.LocalName == "LogOnResponse")
            {
                _credenciais = new Credentials(_credenciais.IdEmpresa, _credenciais.NomeUsuario, _credenciais.Senha, elemento.Value);
            }
        }

        public void Atualizar(Credentials credenciais)
        {
            lock (_sync)
            {
                _credenciais = credenciais;
            }
        }
    }
}
