/*
 * Event data that wraps an IConcentradorNotificacaoFalha. Its property has the same name as in the
 * plain notification arguments, but its type is the failure interface.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorNotificacaoFalhaEventArgs : EventArgs
    {
        public IConcentradorNotificacaoFalha ConcentradorNotificacao { get; set; }
        
        public ConcentradorNotificacaoFalhaEventArgs(IConcentradorNotificacaoFalha concentradorNotificacao)
        {
            this.ConcentradorNotificacao = concentradorNotificacao;
        }
    }
}
