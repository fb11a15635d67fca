/*
 * Client-side actor-system contract that adds creating Akka actors by type with an optional name,
 * plus Finalizar per actor and Reload.
 */
using Akka.Actor;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IClientActorSystem : IActorSystem
    {
        IActorRef Criar<T>(string nome = null);
        void Finalizar(IActorRef actor);
        void Reload();
    }
}
