/*
 * Thrown when weighing is required but no scale is configured; line two stays blank.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalBalancaNaoConfiguradaException : MicroTerminalException
    {
        public override string PrimeiraLinha => "CONFIGURE A BALANCA";

        public override string SegundaLinha => string.Empty;
    }
}
