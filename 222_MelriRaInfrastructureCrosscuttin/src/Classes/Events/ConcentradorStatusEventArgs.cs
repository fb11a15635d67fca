/*
 * Event data that carries the IBomba collection for a status event. The sequence is kept as the
 * same reference, with no copying or enumeration.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorStatusEventArgs : EventArgs
    {
        public IEnumerable<IBomba> Bombas { get; set; }

        public ConcentradorStatusEventArgs(IEnumerable<IBomba> bombas)
        {
            Bombas = bombas;
        }
    }
}
