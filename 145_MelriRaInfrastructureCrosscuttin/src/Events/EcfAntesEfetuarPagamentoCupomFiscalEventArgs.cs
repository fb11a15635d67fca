/*
 * Event data carrying one text description; the parameterless constructor leaves it null, and the
 * public setter lets it be assigned afterwards.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfAntesEfetuarPagamentoCupomFiscalEventArgs : EventArgs
    {
        public string Descricao { get; set; }

        public EcfAntesEfetuarPagamentoCupomFiscalEventArgs()
        {
        }

        public EcfAntesEfetuarPagamentoCupomFiscalEventArgs(string descricao)
        {
            Descricao = descricao;
        }
    }
}
