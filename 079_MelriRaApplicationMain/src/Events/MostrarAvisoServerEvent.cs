/*
 * Carries one warning message, fixed at construction and read-only afterwards.
 */
namespace MelriRa.Application.Main.Events
{
    public class MostrarAvisoServerEvent
    {
        public MostrarAvisoServerEvent(string mensagem)
        {
            Mensagem = mensagem;
        }

        public string Mensagem { get; }
    }
}
