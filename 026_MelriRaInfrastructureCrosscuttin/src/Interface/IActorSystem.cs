/*
 * Actor-system contract exposing its host and port, created from a system name, optionally with an
 * IP and port.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IActorSystem
    {
        string Host { get; }
        int Porta { get; }

        IActorSystem Criar(string sistema);
        IActorSystem Criar(string sistema, string ip, int porta);
    }
}
