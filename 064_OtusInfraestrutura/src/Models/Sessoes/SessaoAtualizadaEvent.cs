/*
 * Carries the session whose data has changed, so that subscribers receive the updated ISessao
 * through this one property.
 */
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class SessaoAtualizadaEvent
    {
        public SessaoAtualizadaEvent(ISessao sessao)
        {
            Sessao = sessao;
        }

        public ISessao Sessao { get; private set; }
    }
}
