/*
 * Describes one configuration identified by a byte number, with an operating mode, a pump list and
 * status flags. Configurado and ComFalha start false, and the two Definir methods set them as
 * opposites, so at most one is true at a time.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoMab : IConcentradorConfiguracao, IConcentradorConfiguracaoGalvolio
    {
        public byte Numero { get; }

        /// <summary>
        /// Alias of Numero.
        /// </summary>
        public byte Mab => Numero;

        public ModoOperacaoBomba ModoOperacao { get; private set; }
        public bool ModeloGilbarco { get; private set; }
        public bool Configurado { get; private set; }
        public bool ComFalha { get; private set; }
        public IEnumerable<IBomba> Bombas { get; private set; }

        public ConcentradorConfiguracaoMab(byte numero, ModoOperacaoBomba modoOperacao, IEnumerable<IBomba> bombas)
        {
            Numero = numero;
            ModoOperacao = modoOperacao;
            // Copies the pumps, so later changes to the caller's sequence are not seen; a null
            // argument throws.
            Bombas = new List<IBomba>(bombas);
        }

        public void DefinirComoModeloGilbarco()
        {
            ModeloGilbarco = true;
        }

        public void DefinirConfigurado()
        {
            Configurado = true;
            ComFalha = false;
        }

        public void DefinirComFalha()
        {
            Configurado = false;
            ComFalha = true;
        }
    }
}
