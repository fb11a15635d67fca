using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Exceptions
{
    /// <summary>
    /// The card payment flow could not go on: a manager failed to start or a value from the host was not a number.
    /// </summary>
    public class TefErroException : Exception
    {
        public TefErroException(string mensagem) : base(mensagem)
        {
        }
    }
}
