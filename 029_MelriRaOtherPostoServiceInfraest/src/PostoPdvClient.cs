/*
 * Ties a PDV client's id and IP to the Akka actor reference for it; all three are fixed at
 * construction.
 */
using Akka.Actor;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    public class PostoPdvClient
    {
        public PostoPdvClient(string id, string ipPdv, IActorRef ator)
        {
            Id = id;
            IpPdv = ipPdv;
            Ator = ator;
        }

        public string Id { get; }
        public string IpPdv { get; }
        public IActorRef Ator { get; }
    }
}
