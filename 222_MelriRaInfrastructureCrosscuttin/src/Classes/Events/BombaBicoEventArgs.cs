/*
 * Event data that hands one IBico instance to handlers, and its property stays settable after
 * construction.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class BombaBicoEventArgs : EventArgs
    {
        public IBico Bico { get; set; }

        public BombaBicoEventArgs(IBico bico)
        {
            Bico = bico;
        }
    }
}
