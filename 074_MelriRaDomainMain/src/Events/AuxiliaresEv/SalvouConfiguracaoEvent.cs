/*
 * Event class that holds no data, derives from no other type and has only an empty constructor.
 */
namespace MelriRa.Domain.Main.Events.AuxiliaresEv
{
    public class SalvouConfiguracaoEvent
    {
        public SalvouConfiguracaoEvent()
        {

        }
    }
}
