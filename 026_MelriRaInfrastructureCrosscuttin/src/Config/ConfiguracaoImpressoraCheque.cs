/*
 * Holds the cheque printer's port and brand as a data contract. Criar starts an empty instance,
 * and each Com method sets one field and returns the same instance, so calls chain.
 * ImpressoraChequeConfigurada reports whether both fields are filled.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Cheque printer: brand and serial port.
    /// </summary>
    [DataContract]
    public class ConfiguracaoImpressoraCheque
    {
        public static ConfiguracaoImpressoraCheque Criar() => new ConfiguracaoImpressoraCheque();

        [DataMember]
        public string Porta { get; protected set; }

        [DataMember]
        public string Marca { get; protected set; }

        public ConfiguracaoImpressoraCheque ComPorta(string porta)
        {
            Porta = porta;
            return this;
        }

        public ConfiguracaoImpressoraCheque ComMarca(string marca)
        {
            Marca = marca;
            return this;
        }

        /// <summary>
        /// False when either the port or the brand is null, empty or only whitespace.
        /// </summary>
        public bool ImpressoraChequeConfigurada => !string.IsNullOrWhiteSpace(Porta) && !string.IsNullOrWhiteSpace(Marca);
    }
}
