/*
 * Event data holding one DateTime, set at construction and writable later.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class DataHoraEventArgs : EventArgs
    {
        public DateTime Valor { get; set; }

        public DataHoraEventArgs(DateTime valor)
        {
            Valor = valor;
        }
    }
}
