using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    [Serializable]
    public class EcfBaseException : Exception
    {
        public string Mensagem { get; set; }

        /// <summary>
        /// Message returns Mensagem alone, so it is null until Mensagem is set after construction.
        /// </summary>
        public override string Message
        {
            get
            {
                return Mensagem;
            }
        }
    }
}
