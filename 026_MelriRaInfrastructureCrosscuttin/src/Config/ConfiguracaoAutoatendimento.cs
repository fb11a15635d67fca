/*
 * Holds two product ids as strings for the self-service scale. Criar gives an empty instance, and
 * each Com method assigns one property and returns that same instance, so calls chain. Both
 * properties are data members, so data-contract serialization stores them and can fill their
 * protected setters.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Products the self-service scale starts with: the fixed one and the main one, by id.
    /// </summary>
    [DataContract]
    public class ConfiguracaoAutoatendimento
    {
        public static ConfiguracaoAutoatendimento Criar() => new ConfiguracaoAutoatendimento();

        [DataMember]
        public string ProdutoFixoReferencia { get; protected set; }

        [DataMember]
        public string ProdutoPrincipalReferencia { get; protected set; }

        public ConfiguracaoAutoatendimento ComProdutoFixoReferencia(string produtoFixoReferencia)
        {
            ProdutoFixoReferencia = produtoFixoReferencia;
            return this;
        }

        public ConfiguracaoAutoatendimento ComProdutoPrincipalReferencia(string produtoPrincipalReferencia)
        {
            ProdutoPrincipalReferencia = produtoPrincipalReferencia;
            return this;
        }
    }
}
