/*
 * Lists the micro-terminal manufacturers as a fixed set of named values.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types
{
    public enum FabricantesMicroTerminal
    {
        Gertec,
        Bematech,
        Willtech
    }
}
