/*
 * Akka actor that keeps a connection to a remote MensagemServerActor and relays traffic between
 * that actor and the local event publisher. It starts in Conectando, where it sends a
 * ConnectUserRequest when asked or after each second of silence. The server's ConnectUserResponse
 * is published and switches the actor to Conectado. While connected, requests go to the server and
 * responses are filtered by the logged-in company, then published. A disconnect request, or the
 * server actor stopping, returns it to Conectando.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using System;

namespace Otus.Infraestrutura.Actors
{
    public class MensagemClientActor : ReceiveActor
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly ActorSelection _server;
        /// <summary>
        /// Random GUID sent as Id in both the connect and the disconnect requests; each actor
        /// instance makes its own, so a recreated actor has a new one.
        /// </summary>
        private readonly string _id;

        public MensagemClientActor(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;

            var configuracao = configuracaoClientService.ObterConfiguracao();
            
            // Path selection built from the configured IP plus a fixed system name, port and actor
            // name.
            _server = Context.ActorSelection(new AkkaServerAddress("MelriRaAkka", configuracao.Ip, 12222, "MensagemServerActor").ToString());

            _id = Guid.NewGuid().ToString();
            Conectando();
        }

        private void Conectando()
        {
            // If no message arrives for one second, Akka delivers ReceiveTimeout, so the connect
            // request is re-sent every second until a ConnectUserResponse switches behavior.
            SetReceiveTimeout(TimeSpan.FromSeconds(1));

            Receive<ConnectUserRequest>(r =>
            {
                Conectar();
            });

            Receive<ConnectUserResponse>(response =>
            {
                // MensagemClientActorSystem rebuilds its Mensagens cache from this published
                // response.
                _eventPublisher.Publish(response);
                Become(() => Conectado(response));
                
            });
            Receive<ReceiveTimeout>(r =>
            {
                Conectar();
            });
        }

        private void Conectar()
        {
            // Without a logged-in company nothing is sent; in Conectando the timeout keeps calling
            // back here until one is set.
            if (HelperObject.IsNull(DadosSistema.EmpresaLogada))
                return;

            _server.Tell(new ConnectUserRequest {Id = _id, IdEmpresa = DadosSistema.EmpresaLogada.Id});
        }

        private void Conectado(ConnectUserResponse connectUserResponse)
        {
            SetReceiveTimeout(null);
            // Become runs this setup inside the ConnectUserResponse handler, so Sender is the
            // responding server actor; watching it yields Terminated if that actor stops, which
            // leads to Reconectar.
            Context.Watch(Sender);

            Receive<MensagemRequest>(request =>
            {
                _server.Tell(request);
            });

            Receive<MensagemResponse>(response =>
            {
                if(HelperObject.IsNull(DadosSistema.EmpresaLogada))
                    return;

                // Messages for another company are dropped unless they are RegistrarEntrega; for
                // example, a RegistrarEntrega for company 7 while company 3 is logged in passes
                // this check and is published unless TipoAgendamento.Valor is 2.
                if (response.Mensagem.TipoMensagemNotificacao != TipoMensagemNotificacao.RegistrarEntrega && !response.Mensagem.IdEmpresa.Equals(DadosSistema.EmpresaLogada.Id))
                    return;

                if (DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == 2 && response.Mensagem.IdEmpresa != DadosSistema.EmpresaLogada.Id)
                    return;

                _eventPublisher.Publish(response);
            });

            Receive<NotificacaoAtendidaRequest>(response =>
            {
                _server.Tell(response);
            });

            Receive<NotificacaoAtendidaResponse>(response =>
            {
                _eventPublisher.Publish(response);
            });

            Receive<DisconnectUserRequest>(request =>
            {
                Desconectar();
            });

            Receive<ConnectUserRequest>(request =>{
                Reconectar();
            });

            Receive<Terminated>(message => Reconectar());
        }

        private void Desconectar()
        {
            var request = new DisconnectUserRequest {Id = _id};
            _server.Tell(request);
            // Publishing the request locally makes MensagemClientActorSystem clear Mensagens.
            _eventPublisher.Publish(request);
            // Back in Conectando the one-second timeout is armed again, so connection attempts
            // resume while a company is logged in.
            Become(Conectando);
        }

        private void Reconectar()
        {
            // Switching first means the response to the request sent next is handled by
            // Conectando's handlers.
            Become(Conectando);
            Conectar();
        }
    }
}
