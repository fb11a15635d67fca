/*
 * Message bundling NotificouSituacaoComunicacaoBicoResponse items. The sequence is stored as
 * given, with no enumeration or null check.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class PerdeuComunicacaoTotalResponse
    {
        public PerdeuComunicacaoTotalResponse(IEnumerable<NotificouSituacaoComunicacaoBicoResponse> notificacoes)
        {
            Notificacoes = notificacoes;
        }

        public IEnumerable<NotificouSituacaoComunicacaoBicoResponse> Notificacoes { get; }
    }
}
