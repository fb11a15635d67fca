/*
 * Akka actor that keeps an in-memory cache of unattended messages, keyed by id, and pushes new and
 * attended notifications to every connected client actor. The constructor loads unattended
 * messages from the repository. Before caching them, it marks older duplicate NotaFnrh messages as
 * attended. Requests arrive either as actor messages or as publisher events, and both routes call
 * the same two handlers. A client that sends ConnectUserRequest gets a snapshot of the cache, then
 * later MensagemResponse and NotificacaoAtendidaResponse broadcasts until it disconnects.
 */
using Akka.Actor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Mensagens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class MensagemServerActor : ReceiveActor
    {
        private readonly IRepositoryBaseWrite<Mensagem> _mensagemRepositoryBaseWrite;
        private readonly IRepositoryRead<Mensagem> _mensagemRepositoryRead;
        /// <summary>
        /// Holds one actor ref per client id; registering an id again replaces the earlier ref.
        /// </summary>
        private readonly ConcurrentDictionary<string, IActorRef> _clientes = new ConcurrentDictionary<string, IActorRef>();
        /// <summary>
        /// Notifications still unattended, keyed by the message id as a string; the handlers add
        /// and remove entries here alongside the repository.
        /// </summary>
        private readonly ConcurrentDictionary<string, NotificacaoMensagem> _mensagens;

        public MensagemServerActor(IRepositoryBaseWrite<Mensagem> mensagemRepositoryBaseWrite,
            IRepositoryRead<Mensagem> mensagemRepositoryRead, IEventPublisher eventPublisher)
        {
            _mensagemRepositoryRead = mensagemRepositoryRead;
            _mensagemRepositoryBaseWrite = mensagemRepositoryBaseWrite;

            var naoAtendidas = mensagemRepositoryRead.Find(MensagemSpecifications.PorNaoAtendida()).ToListEmptyWhenNull();
            // Ids returned here are left out of the cache; if the bulk update fails, the set comes
            // back empty and every loaded message is cached.
            var repetidas = AtenderRepetidasHospedagemFNRH(naoAtendidas);


            _mensagens = new ConcurrentDictionary<string, NotificacaoMensagem>(naoAtendidas.Where(mensagem => !repetidas.Contains(mensagem.Id)).ToDictionary(mensagem => mensagem.Id.ToString(), mensagem => mensagem.ObterNotificacaoMensagem()));

            eventPublisher.GetEvent<MensagemRequest>().Subscribe(ProcessarMensagemRequest);
            eventPublisher.GetEvent<NotificacaoAtendidaRequest>().Subscribe(ProcessarNotificacaoAtendida);

            Receive<ConnectUserRequest>(request =>
            {
                LoggerFactory.CreateLog().LogInfo($"MensagemServerActor: cliente conectado {request.Id}");

                AdicionarCliente(request, Sender);

                // A client with IdEmpresa 7 gets the non-global notifications of company 7 plus
                // every AvisoGlobal, whatever its company.
                var mensagensList = _mensagens.Values.Where(x => x.TipoMensagemNotificacao != TipoMensagemNotificacao.AvisoGlobal && x.IdEmpresa.Equals(request.IdEmpresa)).ToList();
                mensagensList.AddRange(_mensagens.Values.Where(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.AvisoGlobal).ToList());

                // The snapshot is sent to Sender even when an empty id kept the client from being
                // registered.
                Sender.Tell(new ConnectUserResponse(mensagensList));
            });

            Receive<DisconnectUserRequest>(request =>
            {
                RemoverCliente(request.Id);
            });

            Receive<MensagemRequest>(request =>
            {
                ProcessarMensagemRequest(request);
            });

            Receive<NotificacaoAtendidaRequest>(request =>
            {
                ProcessarNotificacaoAtendida(request);
            });
        }

        /// <summary>
        /// Groups NotaFnrh messages by Identificador and keeps the newest by DataHora. For example,
        /// three messages with one Identificador return the two older ids. These are stamped with
        /// the current time in DataHoraAtendimento in a single field update.
        /// </summary>
        private HashSet<MongoDB.Bson.ObjectId> AtenderRepetidasHospedagemFNRH(IEnumerable<Mensagem> naoAtendidas)
        {
            var repetidas = new HashSet<MongoDB.Bson.ObjectId>(
                naoAtendidas.Where(mensagem => mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.NotaFnrh)
                .GroupBy(mensagem => mensagem.Identificador)
                .SelectMany(grupo => grupo.OrderByDescending(mensagem => mensagem.DataHora).Skip(1))
                .Select(mensagem => mensagem.Id));

            if (!repetidas.Any()) return repetidas;

            try
            {
                _mensagemRepositoryBaseWrite.AtualizarCampo(MensagemSpecifications.PorIds(repetidas), mensagem => mensagem.DataHoraAtendimento, System.DateTime.Now);
                return repetidas;
            }
            catch (System.Exception ex)
            {
                LoggerFactory.CreateLog().LogError(ex.Message, ex);
                // Returning an empty set on failure keeps the cache in step with a repository that
                // was not updated.
                return new HashSet<MongoDB.Bson.ObjectId>();
            }

        }

        private void ProcessarMensagemRequest(MensagemRequest request)
        {
            var tipoMensagemProcurada = request.Mensagem.TipoMensagemNotificacao;

            // An AvisoUnicoPorIdentificador request is dropped completely, with no save and no
            // broadcast, while any unattended message with the same Identificador exists.
            if (tipoMensagemProcurada == TipoMensagemNotificacao.AvisoUnicoPorIdentificador && _mensagemRepositoryRead.Find(MensagemSpecifications.PorNaoAtendida(MensagemSpecifications.PorIdentificador(request.Mensagem.Identificador))).Any()) return;

            // For these types, each earlier unattended message of the same type is marked attended
            // before the new one is stored.
            if (tipoMensagemProcurada == TipoMensagemNotificacao.ErroLeituraIntegracao || tipoMensagemProcurada == TipoMensagemNotificacao.StatusErroIntegracao || tipoMensagemProcurada == TipoMensagemNotificacao.InfoMesclagemProduto)
            {
                foreach (var mensagem in _mensagemRepositoryRead.Find(MensagemSpecifications.PorNaoAtendida(MensagemSpecifications.PorTipoMensagemNotificacao(request.Mensagem.TipoMensagemNotificacao))))
                    ProcessarNotificacaoAtendida(new NotificacaoAtendidaRequest(mensagem.Id.ToString(), mensagem.NomeUsuario));
            }

            // These types only close earlier unattended messages that also share the new message's
            // Identificador.
            if (tipoMensagemProcurada == TipoMensagemNotificacao.ASBAtualizado || tipoMensagemProcurada == TipoMensagemNotificacao.NotaFnrh)
            {
                foreach (var mensagem in _mensagemRepositoryRead.Find(MensagemSpecifications.PorIdentificador(MensagemSpecifications.PorNaoAtendida(MensagemSpecifications.PorTipoMensagemNotificacao(request.Mensagem.TipoMensagemNotificacao)), request.Mensagem.Identificador)))
                    ProcessarNotificacaoAtendida(new NotificacaoAtendidaRequest(mensagem.Id.ToString(), mensagem.NomeUsuario));
            }

            var mensagemCriado = Mensagem.Criar(request.Mensagem);
            _mensagemRepositoryBaseWrite.Add(mensagemCriado);
            var notificacao = mensagemCriado.ObterNotificacaoMensagem();

            // If the id is already cached, TryAdd leaves the existing entry, but the broadcast
            // below still goes out.
            _mensagens.TryAdd(notificacao.Id, notificacao);

            foreach (var item in _clientes)
                item.Value.Tell(new MensagemResponse(notificacao));
        }

        private void ProcessarNotificacaoAtendida(NotificacaoAtendidaRequest request)
        {
            // The same IdMensagem value is matched both as an Identificador of an unattended
            // message and as a message id.
            var mensagem = _mensagemRepositoryRead.FindOne(MensagemSpecifications.OrPorId(MensagemSpecifications.PorNaoAtendida(MensagemSpecifications.PorIdentificador(request.IdMensagem)), request.IdMensagem));

            // An unknown or already attended id changes nothing.
            if (HelperObject.IsNull(mensagem)) return;

            mensagem.SetarAtendido(request.NomeUsuario);
            _mensagemRepositoryBaseWrite.Update(mensagem);

            NotificacaoMensagem notificacao;
            _mensagens.TryRemove(mensagem.Id.ToString(), out notificacao);

            // A message missing from the cache, such as one excluded at startup, is still updated
            // in the repository but not broadcast.
            if (notificacao is null) return;

            foreach (var item in _clientes)
                item.Value.Tell(new NotificacaoAtendidaResponse(notificacao.Id));
        }

        private void AdicionarCliente(ConnectUserRequest connectUserRequest, IActorRef actorRef)
        {
            if (string.IsNullOrEmpty(connectUserRequest.Id))
                return;
            // Removing first lets a reconnect with the same id take the new actor ref.
            RemoverCliente(connectUserRequest.Id);
            _clientes.TryAdd(connectUserRequest.Id, actorRef);
        }

        private void RemoverCliente(string nomeUsuario)
        {
            if (string.IsNullOrEmpty(nomeUsuario))
                return;

            try
            {
                IActorRef actorRef;
                _clientes.TryRemove(nomeUsuario, out actorRef);
            }
            catch (System.Exception) { }
        }
    }
}
