/*
 * Keeps one serializable point-of-sale number, which is zero until ComNumeroPdv sets it; that
 * method returns the same instance, so it chains after Criar.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Point-of-sale number reported to Scanntech.
    /// </summary>
    [DataContract]
    public class ConfiguracaoScanntech
    {
        public static ConfiguracaoScanntech Criar() => new ConfiguracaoScanntech();

        [DataMember]
        public int NumeroPdv { get; protected set; }

        public ConfiguracaoScanntech ComNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }
    }
}
