using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host for a value of the fiscal printer.
    /// </summary>
    public class TefInfoEcfEventArgs : EventArgs
    {
        public TefTipo.InfoEcf InfoEcf { get; set; }

        public string Retorno { get; set; }
    }
}
