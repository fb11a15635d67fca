/*
 * Keeps the POS terminal's point-of-sale number for serialization, zero after Criar until
 * ComNumeroPdv sets it and returns the same instance for chaining.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Point-of-sale number of the POS terminal.
    /// </summary>
    [DataContract]
    public class ConfiguracaoTerminalPos
    {
        public static ConfiguracaoTerminalPos Criar() => new ConfiguracaoTerminalPos();

        [DataMember]
        public int NumeroPdv { get; protected set; }

        public ConfiguracaoTerminalPos ComNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }
    }
}
