/*
 * Holds the SAT service address and point-of-sale number for serialization. Criar starts with a
 * null address and number zero, and ComIp and ComNumeroPdv set them and return the same instance
 * for chaining.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// SAT service this terminal talks to, and its point-of-sale number.
    /// </summary>
    [DataContract]
    public class ConfiguracaoSat
    {
        public static ConfiguracaoSat Criar() => new ConfiguracaoSat();

        [DataMember]
        public string Ip { get; protected set; }

        [DataMember]
        public int NumeroPdv { get; protected set; }

        public ConfiguracaoSat ComIp(string ip)
        {
            Ip = ip;
            return this;
        }

        public ConfiguracaoSat ComNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }
    }
}
