/*
 * Configuration that carries no connection settings, only an optional pump list. The parameterless
 * constructor leaves Bombas null until it is set.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoNaoNecessaria : IConcentradorConfiguracao
    {
        public ConcentradorConfiguracaoNaoNecessaria()
        {
        }

        public ConcentradorConfiguracaoNaoNecessaria(IEnumerable<IBomba> bombas)
        {
            Bombas = bombas;
        }
        
        public IEnumerable<IBomba> Bombas { get; set;  }
    }
}
