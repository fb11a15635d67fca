/*
 * Describes a configuration with a byte number, operating mode, declared pump count and optional
 * pumps. It keeps the same Configurado and ComFalha pair as the Mab variant: both start false, and
 * each Definir method sets one and clears the other.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class ConcentradorConfiguracaoMaster : IConcentradorConfiguracao, IConcentradorConfiguracaoGalvolio
    {
        /// <summary>
        /// Bombas stays null with this constructor, and QuantidadeBombas is kept as given with no
        /// pump list to check it against.
        /// </summary>
        public ConcentradorConfiguracaoMaster(byte numero, ModoOperacaoBomba modoOperacao, int quantidadeBombas)
        {
            Numero = numero;
            ModoOperacao = modoOperacao;
            QuantidadeBombas = quantidadeBombas;
        }

        public ConcentradorConfiguracaoMaster(byte numero, ModoOperacaoBomba modoOperacao, int quantidadeBombas, IEnumerable<Bomba> bombasConcentrador)
        {
            Numero = numero;
            ModoOperacao = modoOperacao;
            QuantidadeBombas = quantidadeBombas;
            // The sequence is stored by reference, not copied, and its length is never compared
            // with QuantidadeBombas.
            Bombas = bombasConcentrador;
        }

        public byte Numero { get; private set; }
        public ModoOperacaoBomba ModoOperacao { get; private set; }
        public bool ModeloGilbarco { get; private set; }
        /// <summary>
        /// Alias of Numero.
        /// </summary>
        public byte Slave => Numero;
        public bool Configurado { get; private set; }
        public bool ComFalha { get; private set; }
        public IEnumerable<IBomba> Bombas { get; private set; }
        public int QuantidadeBombas { get; protected set; }

        /// <summary>
        /// Once set, ModeloGilbarco is never cleared.
        /// </summary>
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
