/*
 * Holds network settings for a concentrator and the pumps behind it, with three constructors that
 * fill progressively fewer fields.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoIp : IConcentradorConfiguracao
    {
        public ConcentradorConfiguracaoIp(string ip, 
            int porta, 
            string mascara, 
            string dns, 
            string gateway, 
            IEnumerable<IBomba> bombas)
        {
            Ip = ip;
            Porta = porta;
            Mascara = mascara;
            Dns = dns;
            Gateway = gateway;
            Bombas = bombas;
        }

        /// <summary>
        /// Mascara, Dns and Gateway stay null here and, being get-only, cannot be set afterwards.
        /// </summary>
        public ConcentradorConfiguracaoIp(string ip, int porta, IEnumerable<IBomba> bombas)
        {
            Ip = ip;
            Porta = porta;
            Bombas = bombas;
        }

        /// <summary>
        /// Also leaves Bombas null, and it has no setter, so this form never carries pumps.
        /// </summary>
        public ConcentradorConfiguracaoIp(string ip, int porta)
        {
            Ip = ip;
            Porta = porta;
        }

        /// <summary>
        /// Only Ip and Porta can change after construction.
        /// </summary>
        public string Ip { get; set; }
        public int Porta { get; set; }

        public string Mascara { get; }
        public string Dns { get; }
        public string Gateway { get; }

        public IEnumerable<IBomba> Bombas { get;  }
    }
}
