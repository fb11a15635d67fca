/*
 * Event data that wraps one IConcentradorNotificacao for a standard event handler. The reference
 * is stored as given, with no null check.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorNotificacaoEventArgs : EventArgs
    {
        public IConcentradorNotificacao ConcentradorNotificacao { get; set; }

        public ConcentradorNotificacaoEventArgs(IConcentradorNotificacao concentradorNotificacao)
        {
            this.ConcentradorNotificacao = concentradorNotificacao;
        }
    }
}
