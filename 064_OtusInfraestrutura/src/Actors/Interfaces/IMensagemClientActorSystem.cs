/*
 * Client message actor system contract: Mensagens holds notifications keyed by id, Iniciar creates
 * the client actor, and Atender reports one notification as attended.
 */
using System.Collections.Concurrent;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.Actors.Interfaces
{
    public interface IMensagemClientActorSystem : IClientActorSystem, IActorSystem
    {
        ConcurrentDictionary<string, NotificacaoMensagem> Mensagens { get; }

        void Iniciar();

        void Atender(NotificacaoMensagem notificacao);
    }
}
