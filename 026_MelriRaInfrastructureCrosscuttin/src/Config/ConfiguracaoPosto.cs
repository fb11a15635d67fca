using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Fuel station service this terminal talks to; configured once its address is set.
    /// </summary>
    [DataContract]
    public class ConfiguracaoPosto
    {
        public static ConfiguracaoPosto Criar() => new ConfiguracaoPosto();

        [DataMember]
        public string Ip { get; protected set; }

        public ConfiguracaoPosto ComIp(string ip)
        {
            Ip = ip;
            return this;
        }

        public bool PostoConfigurado => !string.IsNullOrWhiteSpace(Ip);
    }
}
