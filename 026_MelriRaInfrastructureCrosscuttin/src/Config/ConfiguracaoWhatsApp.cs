/*
 * Keeps the sending service address as one serializable string, null after Criar until ComIp
 * stores it as given and returns the same instance.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Address of the WhatsApp sending service.
    /// </summary>
    [DataContract]
    public class ConfiguracaoWhatsApp
    {
        public static ConfiguracaoWhatsApp Criar() => new ConfiguracaoWhatsApp();

        [DataMember]
        public string Ip { get; protected set; }

        public ConfiguracaoWhatsApp ComIp(string ip)
        {
            Ip = ip;
            return this;
        }
    }
}
