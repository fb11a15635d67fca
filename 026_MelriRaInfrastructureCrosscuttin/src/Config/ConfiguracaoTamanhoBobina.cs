/*
 * Keeps the roll width as a TamanhoBobina value for serialization. After Criar it holds
 * default(TamanhoBobina), whose underlying value is zero, until ComTamanhoBobina sets it and
 * returns the same instance.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Paper roll width for the 40-column prints of this terminal.
    /// </summary>
    [DataContract]
    public class ConfiguracaoTamanhoBobina
    {
        public static ConfiguracaoTamanhoBobina Criar() => new ConfiguracaoTamanhoBobina();

        [DataMember]
        public TamanhoBobina TamanhoBobina { get; protected set; }

        public ConfiguracaoTamanhoBobina ComTamanhoBobina(TamanhoBobina tamanhoBobina)
        {
            TamanhoBobina = tamanhoBobina;
            return this;
        }
    }
}
