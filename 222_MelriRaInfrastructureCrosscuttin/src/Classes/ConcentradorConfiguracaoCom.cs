/*
 * Holds a serial port name and, optionally, the pumps it serves. Both properties stay settable;
 * the port-only constructor leaves Bombas null until it is assigned.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoCom : IConcentradorConfiguracao
    {
        public ConcentradorConfiguracaoCom(string porta, IEnumerable<IBomba> bombas)
        {
            Porta = porta;
            Bombas = bombas;
        }

        public ConcentradorConfiguracaoCom(string porta)
        {
            Porta = porta;
        }

        public string Porta { get; set; }
        public IEnumerable<IBomba> Bombas { get; set; }
    }
}
