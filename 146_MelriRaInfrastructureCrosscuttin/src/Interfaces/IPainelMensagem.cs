/*
 * Message panel that sets a message, shows a timed one (5 seconds by default), optionally restores
 * the previous message afterwards, or force-clears it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IPainelMensagem : IPainelSeletorDireito
    {
        string Informacao { get; }

        void AlterarMensagem(string mensagem);

        void AlterarMensagemTimer(string titulo, double segundos = 5);

        void AlterarMensagemTimerComRetornoDaMensagemAnterior(string mensagem, double segundos = 5);

        void ForcarLimparMensagem();
    }
}
