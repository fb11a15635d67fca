/*
 * Data-free event type; subscribers react to its type, not to any contents.
 */
namespace MelriRa.Distributed.Wcf.Main.Events
{
    public class VerificacaoRecorrenteDeProcessosEvent
    {
    }
}
