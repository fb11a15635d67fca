/*
 * Carries the raw ASCII text of one serial read, unparsed, to DepoisLerPesoEvent handlers.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Events
{
    public class BalancaPesoEventArgs : EventArgs
    {
        public string Peso { get; set; }

        public BalancaPesoEventArgs(string peso)
        {
            Peso = peso;
        }
    }
}
