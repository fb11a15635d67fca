/*
 * Base concentrator exception whose Message returns the settable Mensagem, which subclasses fill
 * in.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Exceptions
{
    [Serializable]
    public class ConcentradorBaseException : Exception
    {
        public string Mensagem { get; set; }
        public override string Message => Mensagem;

        public ConcentradorBaseException()
        {
        }
    }
}
