/*
 * Signal object with no data; its type alone is the information.
 */
namespace MelriRa.Application.Main.Events
{
    public class ServicoIniciadoEvent
    {
        public ServicoIniciadoEvent()
        {
        }
    }
}
