/*
 * Holds one message string, given to the constructor and read-only through Mensagem afterwards.
 */
namespace MelriRa.Application.Main.Events
{
    public class MostrarMensagemServerEvent
    {
        public MostrarMensagemServerEvent(string mensagem)
        {
            Mensagem = mensagem;
        }

        public string Mensagem { get; }
    }
}
