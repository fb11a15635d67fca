/*
 * Holds one serializable flag for the fingerprint reader. Criar starts it at false, and
 * ComUtilizaLeitorBiometrico sets it and returns the same instance for chaining.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Whether this terminal uses a fingerprint reader.
    /// </summary>
    [DataContract]
    public class ConfiguracaoLeitorBiometrico
    {
        public static ConfiguracaoLeitorBiometrico Criar() => new ConfiguracaoLeitorBiometrico();

        [DataMember]
        public bool UtilizarLeitorBiometrico { get; protected set; }

        public ConfiguracaoLeitorBiometrico ComUtilizaLeitorBiometrico(bool utilizarLeitorBiometrico)
        {
            UtilizarLeitorBiometrico = utilizarLeitorBiometrico;
            return this;
        }
    }
}
