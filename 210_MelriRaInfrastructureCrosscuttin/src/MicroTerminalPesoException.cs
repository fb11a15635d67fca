/*
 * Thrown by CapturarPeso when no positive reading arrives before the scale timeout.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalPesoException : MicroTerminalException
    {
        public override string PrimeiraLinha => "TIMEOUT";

        public override string SegundaLinha => "VERIFIQUE A BALANCA";
    }
}
