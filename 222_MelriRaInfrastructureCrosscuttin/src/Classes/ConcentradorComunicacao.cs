/*
 * Wraps the concentrator configurations, of any IConcentradorConfiguracao type, storing the given
 * sequence as is, without copying or checking it.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorComunicacao : IConcentradorComunicacao
    {
        public IEnumerable<IConcentradorConfiguracao> Configuracoes { get; }

        public ConcentradorComunicacao(IEnumerable<IConcentradorConfiguracao> configuracoes)
        {
            Configuracoes = configuracoes;
        }
    }
}
