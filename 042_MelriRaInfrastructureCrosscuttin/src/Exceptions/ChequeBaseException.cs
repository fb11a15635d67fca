/*
 * Base for the cheque printer errors: Message returns the settable Mensagem.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    [Serializable]
    public class ChequeBaseException : Exception
    {
        public string Mensagem { get; set; }
        public override string Message => Mensagem;
    }
}
