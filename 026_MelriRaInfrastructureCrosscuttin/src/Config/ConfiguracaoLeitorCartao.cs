/*
 * Holds the card reader's port, brand and model as serializable strings. Criar returns an instance
 * whose three fields are null, and each Com method sets one field and returns the same instance,
 * so settings chain. Nothing here checks that any field is filled.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Card reader and writer: port, and brand and model by description.
    /// </summary>
    [DataContract]
    public class ConfiguracaoLeitorCartao
    {
        public static ConfiguracaoLeitorCartao Criar() => new ConfiguracaoLeitorCartao();

        [DataMember]
        public string Porta { get; protected set; }

        [DataMember]
        public string Marca { get; protected set; }

        [DataMember]
        public string Modelo { get; protected set; }

        public ConfiguracaoLeitorCartao ComPorta(string porta)
        {
            Porta = porta;
            return this;
        }

        public ConfiguracaoLeitorCartao ComMarca(string marca)
        {
            Marca = marca;
            return this;
        }

        public ConfiguracaoLeitorCartao ComModelo(string modelo)
        {
            Modelo = modelo;
            return this;
        }
    }
}
