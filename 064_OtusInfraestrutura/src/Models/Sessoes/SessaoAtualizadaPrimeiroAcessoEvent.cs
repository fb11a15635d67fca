/*
 * Wraps the ISessao given to the constructor; the private setter keeps that reference fixed.
 */
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class SessaoAtualizadaPrimeiroAcessoEvent
    {
        public SessaoAtualizadaPrimeiroAcessoEvent(ISessao sessao)
        {
            Sessao = sessao;
        }

        public ISessao Sessao { get; private set; }
    }
}
