/*
 * Thrown when the net weight is zero or negative, or when reading the scale fails.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalPesoInvalidoException : MicroTerminalException
    {
        public override string PrimeiraLinha => "PESO INVALIDO";

        public override string SegundaLinha => "VERIFIQUE A BALANCA";
    }
}
