using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Exceptions
{
    /// <summary>
    /// A command to the non-fiscal printer failed or was not handled.
    /// </summary>
    public class TefNaoFiscalException : Exception
    {
        public TefNaoFiscalException(string mensagem) : base(mensagem)
        {
        }
    }
}
