namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface IServerActorSystem : IActorSystem
    {
        bool ServicoIniciado { get; }

        void CriarAtores();
        void Reload();
        void Finalizar();
    }
}
