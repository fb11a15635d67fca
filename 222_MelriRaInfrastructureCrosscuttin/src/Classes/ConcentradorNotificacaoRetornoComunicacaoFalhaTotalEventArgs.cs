/*
 * Event arguments carrying the notifications raised when contact with the bicos returns after a
 * total loss. ConcentradorFactory passes them on unchanged through its own
 * RetornouComunicacaoTotalEvent.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs
    /// </summary>
    public class ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="notificacoes"></param>
        public ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs(IEnumerable<ConcentradorNotificacao> notificacoes)
        {
            // Kept as given and not copied. Because the element type is the base
            // ConcentradorNotificacao, derived notifications such as ConcentradorNotificacaoPerda
            // also fit here.
            Notificacoes = notificacoes;
        }

        /// <summary>
        /// Coleção de notificações
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ConcentradorNotificacao> Notificacoes { get; }
    }
}
