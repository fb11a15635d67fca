/*
 * Event data carrying one flag; its private setter means only the constructors can set it.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfAntesEmitirReducaoZEventArgs : EventArgs
    {
        public bool ReducaoZPendente { get; private set; }

        /// <summary>
        /// Leaves the flag false, the bool default.
        /// </summary>
        public EcfAntesEmitirReducaoZEventArgs()
        {
        }

        public EcfAntesEmitirReducaoZEventArgs(bool reducaoZPendente)
        {
            ReducaoZPendente = reducaoZPendente;
        }
    }
}
