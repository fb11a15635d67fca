/*
 * Holds a chart-of-accounts entry as two serializable strings, a reference and a description.
 * Criar gives an instance with both null, and the Com methods set each one and return the same
 * instance. The two are set separately, so nothing keeps the description in step with the
 * reference.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Chart-of-accounts entry that this terminal books its documents to, by id and name.
    /// </summary>
    [DataContract]
    public class ConfiguracaoPlanoContaLocal
    {
        public static ConfiguracaoPlanoContaLocal Criar() => new ConfiguracaoPlanoContaLocal();

        [DataMember]
        public string PlanoContaReferencia { get; protected set; }

        [DataMember]
        public string PlanoContaDescricao { get; protected set; }

        public ConfiguracaoPlanoContaLocal ComPlanoContaReferencia(string planoContaReferencia)
        {
            PlanoContaReferencia = planoContaReferencia;
            return this;
        }

        public ConfiguracaoPlanoContaLocal ComPlanoContaDescricao(string planoContaDescricao)
        {
            PlanoContaDescricao = planoContaDescricao;
            return this;
        }
    }
}
