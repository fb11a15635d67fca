/*
 * Base for terminal errors that carry the two display lines CapturarTecla shows after a failure.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public abstract class MicroTerminalException : Exception
    {
        public abstract string PrimeiraLinha { get; }

        public abstract string SegundaLinha { get; }
    }
}
