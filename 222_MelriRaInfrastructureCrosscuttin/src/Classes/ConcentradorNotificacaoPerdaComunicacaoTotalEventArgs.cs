/*
 * Event arguments carrying one ConcentradorNotificacaoPerdaImediata per bico when communication
 * with all bicos is lost. ConcentradorFactory passes them on unchanged through its own
 * PerdeuComunicacaoTotalEvent.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs
    /// </summary>
    public class ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="notificacoes"></param>
        public ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs(IEnumerable<ConcentradorNotificacaoPerdaImediata> notificacoes)
        {
            // The sequence is kept as given and not copied, so a lazy enumerable is evaluated
            // again by each handler that enumerates it.
            Notificacoes = notificacoes;
        }

        /// <summary>
        /// Coleção de notificações
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ConcentradorNotificacaoPerdaImediata> Notificacoes { get; }
    }
}
