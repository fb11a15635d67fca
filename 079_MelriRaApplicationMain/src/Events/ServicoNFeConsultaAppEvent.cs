/*
 * Carries no data; only its type distinguishes it from other events.
 */
namespace MelriRa.Application.Main.Events
{
    public class ServicoNFeConsultaAppEvent
    {
        public ServicoNFeConsultaAppEvent()
        {
        }
    }
}
