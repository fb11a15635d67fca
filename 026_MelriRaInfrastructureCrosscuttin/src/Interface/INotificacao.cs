/*
 * Contract for showing a notification whose message is passed as a string.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface INotificacao
    {
        void MostrarNotificacao(string mensagem);
    }
}
