/*
 * Event carrying a message text that cannot change after construction.
 */
namespace MelriRa.Distributed.Wcf.Main.Events
{
    public class MostrarMensagemEvent
    {
        public string Mensagem { get; }
        public MostrarMensagemEvent(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
