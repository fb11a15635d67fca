using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    [Serializable]
    public class EcfBaseException : Exception
    {
        public EcfBaseException()
        {
        }

        public EcfBaseException(string mensagem)
        {
            Mensagem = mensagem;
        }

        public string Mensagem { get; set; }

        /// <summary>
        /// Message returns Mensagem alone, so it is null unless a message was given or Mensagem set.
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
