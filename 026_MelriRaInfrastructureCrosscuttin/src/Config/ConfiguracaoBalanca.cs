using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Scale of this terminal: brand and model by name, and its serial port. A scale without a
    /// serial port is not in use.
    /// </summary>
    [DataContract]
    public class ConfiguracaoBalanca
    {
        public static ConfiguracaoBalanca Criar() => new ConfiguracaoBalanca();

        [DataMember]
        public string Marca { get; protected set; }

        [DataMember]
        public string Modelo { get; protected set; }

        [DataMember]
        public ConfiguracaoSerial Serial { get; protected set; }

        public ConfiguracaoBalanca ComMarca(string marca)
        {
            Marca = marca;
            return this;
        }

        public ConfiguracaoBalanca ComModelo(string modelo)
        {
            Modelo = modelo;
            return this;
        }

        public ConfiguracaoBalanca ComSerial(ConfiguracaoSerial serial)
        {
            Serial = serial;
            return this;
        }

        public bool BalancaConfigurada => Serial != null;
    }
}
