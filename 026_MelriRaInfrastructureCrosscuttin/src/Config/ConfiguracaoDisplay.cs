/*
 * Holds the port, brand and model of a customer display as plain strings, set through chained Com
 * methods on one instance from Criar and serialized as data members.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Customer display: port, and brand and model by description.
    /// </summary>
    [DataContract]
    public class ConfiguracaoDisplay
    {
        public static ConfiguracaoDisplay Criar() => new ConfiguracaoDisplay();

        [DataMember]
        public string Porta { get; protected set; }

        [DataMember]
        public string Marca { get; protected set; }

        [DataMember]
        public string Modelo { get; protected set; }

        /// <summary>
        /// The port is stored as text with no check that it names a real port; null leaves it
        /// unset.
        /// </summary>
        public ConfiguracaoDisplay ComPorta(string porta)
        {
            Porta = porta;
            return this;
        }

        public ConfiguracaoDisplay ComMarca(string marca)
        {
            Marca = marca;
            return this;
        }

        public ConfiguracaoDisplay ComModelo(string modelo)
        {
            Modelo = modelo;
            return this;
        }
    }
}
