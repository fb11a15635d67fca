using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Serial barcode reader; without a serial port it is not in use.
    /// </summary>
    [DataContract]
    public class ConfiguracaoLeitorSerial
    {
        public static ConfiguracaoLeitorSerial Criar() => new ConfiguracaoLeitorSerial();

        [DataMember]
        public ConfiguracaoSerial Serial { get; protected set; }

        public ConfiguracaoLeitorSerial ComSerial(ConfiguracaoSerial serial)
        {
            Serial = serial;
            return this;
        }

        public bool LeitorSerialConfigurado => Serial != null;
    }
}
