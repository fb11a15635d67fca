namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface INotificacao
    {
        void MostrarNotificacao(string mensagem);
    }
}
