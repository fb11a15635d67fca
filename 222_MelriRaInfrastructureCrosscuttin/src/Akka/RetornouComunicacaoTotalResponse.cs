/*
 * Same shape as PerdeuComunicacaoTotalResponse: a sequence of
 * NotificouSituacaoComunicacaoBicoResponse items, stored as passed with no copy or null check.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class RetornouComunicacaoTotalResponse
    {
        public RetornouComunicacaoTotalResponse(IEnumerable<NotificouSituacaoComunicacaoBicoResponse> notificacoes)
        {
            Notificacoes = notificacoes;
        }

        public IEnumerable<NotificouSituacaoComunicacaoBicoResponse> Notificacoes { get; }
    }
}
