/*
 * Holds only an optional pump list and no connection settings. The parameterless constructor
 * leaves Bombas null until it is assigned.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoUsb : IConcentradorConfiguracao
    {
        public ConcentradorConfiguracaoUsb()
        {
        }

        public ConcentradorConfiguracaoUsb(IEnumerable<IBomba> bombas)
        {
            Bombas = bombas;
        }

        public IEnumerable<IBomba> Bombas { get; set; }
    }
}
