/*
 * Hosts the client actor system and ties the message actor to application events. The constructor
 * subscribes to logon and logoff, which send connect or disconnect requests to the actor. It also
 * subscribes to the responses the actor publishes, which rebuild, extend, shrink or clear the
 * Mensagens cache. Criar builds the ActorSystem, and when that system terminates Reiniciar
 * replaces the actor. Iniciar must have run before Conectar, Desconectar or Atender use
 * MensagemClientActor.
 */
using Akka.Actor;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Actors.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Actors
{
    public class MensagemClientActorSystem : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>, IMensagemClientActorSystem
    {
        public IActorRef MensagemClientActor
        {
            get; private set;
        }

        public ConcurrentDictionary<string, NotificacaoMensagem> Mensagens
        {
            get; protected set;
        }

        public MensagemClientActorSystem(IUnityContainer container) : base(container)
        {
            var eventPublisher = container.Resolve<IEventPublisher>();

            eventPublisher.GetEvent<ExecutouLogonEvent>().Subscribe(logou =>
            {
                Conectar();
            });

            eventPublisher.GetEvent<ExecutouLogOffEvent>().Subscribe(deslogou =>
            {
                Desconectar();
            });

            eventPublisher.GetEvent<ConnectUserResponse>().Subscribe(response =>
            {
                // Replaces the whole cache with the server's list keyed by Id; ToDictionary throws
                // if two entries share an Id.
                Mensagens = new ConcurrentDictionary<string, NotificacaoMensagem>(response.Mensagens.ToDictionary(x => x.Id, x => x));
            });

            eventPublisher.GetEvent<MensagemResponse>().Subscribe(response =>
            {
                // TryAdd keeps the existing entry when that Id is already cached.
                Mensagens.TryAdd(response.Mensagem.Id, response.Mensagem);
            });

            eventPublisher.GetEvent<NotificacaoAtendidaResponse>().Subscribe(mensagemResponse =>
            {
                try
                {
                    NotificacaoMensagem removedNotificacaoMensagem;

                    // An Id that is not in the cache is ignored.
                    Mensagens.TryRemove(mensagemResponse.IdMensagem, out removedNotificacaoMensagem);
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError(e.Message, e);
                }
            });

            eventPublisher.GetEvent<NotificacaoAtendidaRequest>().Subscribe(request =>
            {
                // The null-conditional call makes this a no-op until Iniciar has created the
                // actor.
                MensagemClientActor?.Tell(request);
            });

            eventPublisher.GetEvent<DisconnectUserRequest>().Subscribe(disconnectRequest =>
            {
                Mensagens.Clear();
            });

        }

        private void Conectar()
        {
            // No connect request is sent before a user name is set.
            if (string.IsNullOrEmpty(DadosSistema.NomeUsuario))
                return;

            MensagemClientActor.Tell(new ConnectUserRequest());
        }

        private void Desconectar()
        {
            MensagemClientActor.Tell(new DisconnectUserRequest());
        }

        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());

            // Reiniciar runs as a continuation whenever the system terminates, whatever the task's
            // final state.
            System.WhenTerminated.ContinueWith(Reiniciar);

            return this;
        }

        private void Reiniciar(Task task)
        {
            // The old actor is finalized before Reload, and Iniciar then creates a fresh actor
            // with a new Id.
            Finalizar(MensagemClientActor);

            Reload();

            Iniciar();
        }

        public void Iniciar()
        {
            MensagemClientActor = Criar<MensagemClientActor>();
        }

        public void Atender(NotificacaoMensagem notificacao)
        {
            // Nothing is removed here; the entry leaves Mensagens only when the actor publishes
            // the server's NotificacaoAtendidaResponse.
            MensagemClientActor.Tell(new NotificacaoAtendidaRequest( notificacao.Id, DadosSistema.NomeUsuario));
        }
    }
}
