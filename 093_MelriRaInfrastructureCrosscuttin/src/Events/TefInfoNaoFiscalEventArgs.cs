using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host for a value of the non-fiscal sale.
    /// </summary>
    public class TefInfoNaoFiscalEventArgs : EventArgs
    {
        public TefTipo.InfoNaoFiscal InfoNaoFiscal { get; set; }

        public string Retorno { get; set; }
    }
}
