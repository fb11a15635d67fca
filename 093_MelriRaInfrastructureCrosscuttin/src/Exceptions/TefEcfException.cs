using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Exceptions
{
    /// <summary>
    /// A command to the fiscal printer (ECF) failed or was not handled.
    /// </summary>
    public class TefEcfException : Exception
    {
        public TefEcfException(string mensagem) : base(mensagem)
        {
        }
    }
}
