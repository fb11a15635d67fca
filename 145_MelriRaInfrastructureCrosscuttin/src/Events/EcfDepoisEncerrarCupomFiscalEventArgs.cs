/*
 * Carries Ccf, Coo, DataHora, a consumer and a list of promotional messages as event data. The
 * setters are private, so only the second constructor can fill them, and the parameterless one
 * leaves every value at its default.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEncerrarCupomFiscalEventArgs : EventArgs
    {
        public Int32 Ccf { get; private set; }

        public Int32 Coo { get; private set; }

        public DateTime DataHora { get; private set; }

        public IEcfConsumidor Consumidor { get; private set; }

        public IList<IEcfMensagemPromocional> Mensagem { get; private set; }

        public EcfDepoisEncerrarCupomFiscalEventArgs()
            : base()
        {

        }

        public EcfDepoisEncerrarCupomFiscalEventArgs(Int32 ccf = 0, Int32 coo = 0, DateTime dataHora = default(DateTime), IEcfConsumidor consumidor = null, IList<IEcfMensagemPromocional> mensagem = null)
            : this()
        {
            this.Ccf = ccf;

            this.Coo = coo;

            this.DataHora = dataHora;

            this.Consumidor = consumidor;

            // The list reference is stored as passed, not copied, and stays null when not given.
            this.Mensagem = mensagem;
        }
    }
}
