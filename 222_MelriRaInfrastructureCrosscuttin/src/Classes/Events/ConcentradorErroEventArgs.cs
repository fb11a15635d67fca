/*
 * Event data for an error, holding an optional text message.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorErroEventArgs : EventArgs
    {
        public string Mensagem { get; private set; }

        /// <summary>
        /// Leaves Mensagem null, because the private setter lets only the other constructor fill
        /// it.
        /// </summary>
        public ConcentradorErroEventArgs()
        { }

        public ConcentradorErroEventArgs(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
