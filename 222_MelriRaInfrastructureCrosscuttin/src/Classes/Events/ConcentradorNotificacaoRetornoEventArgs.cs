/*
 * Event data that wraps one IConcentradorNotificacaoRetorno for subscribers. The constructor
 * stores the reference unchanged, and the public setter lets it be replaced later.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorNotificacaoRetornoEventArgs : EventArgs
    {
        public IConcentradorNotificacaoRetorno ConcentradorNotificacaoRetorno { get; set; }

        public ConcentradorNotificacaoRetornoEventArgs(IConcentradorNotificacaoRetorno concentradorNotificacaoRetorno)
        {
            this.ConcentradorNotificacaoRetorno = concentradorNotificacaoRetorno;
        }
    }
}
