/*
 * Pairs a cost-centre id with its name. Criar gives an empty instance, and each Com method sets
 * one string and returns the same object for chaining.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Cost centre that this terminal books its documents to, by id and name.
    /// </summary>
    [DataContract]
    public class ConfiguracaoCentroCustoLocal
    {
        public static ConfiguracaoCentroCustoLocal Criar() => new ConfiguracaoCentroCustoLocal();

        [DataMember]
        public string CentroCustoReferencia { get; protected set; }

        [DataMember]
        public string CentroCustoDescricao { get; protected set; }

        /// <summary>
        /// The id and the name are set separately and nothing checks that they match; a null or
        /// empty id is stored as given.
        /// </summary>
        public ConfiguracaoCentroCustoLocal ComCentroCustoReferencia(string centroCustoReferencia)
        {
            CentroCustoReferencia = centroCustoReferencia;
            return this;
        }

        public ConfiguracaoCentroCustoLocal ComCentroCustoDescricao(string centroCustoDescricao)
        {
            CentroCustoDescricao = centroCustoDescricao;
            return this;
        }
    }
}
