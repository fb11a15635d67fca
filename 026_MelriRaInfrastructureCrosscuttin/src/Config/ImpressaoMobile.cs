using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Address of the service that prints orders from mobile devices.
    /// </summary>
    [DataContract]
    public class ImpressaoMobile
    {
        public static ImpressaoMobile Criar() => new ImpressaoMobile();

        [DataMember]
        public string Ip { get; protected set; }

        public ImpressaoMobile ComIp(string ip)
        {
            Ip = ip;
            return this;
        }
    }
}
