/*
 * Keeps one serializable flag for the alert sound, false after Criar until ComTocarSomAlerta sets
 * it. The setter returns the same instance, so it can be chained.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Whether an alert sound is played with notifications.
    /// </summary>
    [DataContract]
    public class ConfiguracaoSomAlerta
    {
        public static ConfiguracaoSomAlerta Criar() => new ConfiguracaoSomAlerta();

        [DataMember]
        public bool TocarSomAlerta { get; protected set; }

        public ConfiguracaoSomAlerta ComTocarSomAlerta(bool tocarSomAlerta)
        {
            TocarSomAlerta = tocarSomAlerta;
            return this;
        }
    }
}
