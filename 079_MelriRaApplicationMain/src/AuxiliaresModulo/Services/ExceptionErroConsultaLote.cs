/*
 * Exception that carries a message plus the protocol string it was given, exposed through
 * Protocolo, which only this class and subclasses can set.
 */
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ExceptionErroConsultaLote : Exception
    {
        public ExceptionErroConsultaLote(string mensagem, string protocolo)
            : base(mensagem)
        {
            this.Protocolo = protocolo;
        }

        public string Protocolo { get; protected set; }
    }
}
