/*
 * Event data holding one bool, set at construction and writable later.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class BooleanEventArgs : EventArgs
    {
        public bool Valor { get; set; }

        public BooleanEventArgs(bool valor)
        {
            Valor = valor;
        }
    }
}
