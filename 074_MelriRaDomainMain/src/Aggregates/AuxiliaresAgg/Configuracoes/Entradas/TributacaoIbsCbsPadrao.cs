/*
 * Selection setting built on Selecao for the default IBS/CBS taxation of products registered by
 * NF-e XML import; the parameterless constructor passes null for both strings.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class TributacaoIbsCbsPadrao : Selecao
    {
        public TributacaoIbsCbsPadrao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Tributação IBS/CBS para produtos cadastrados pela importação do XML da NF-e")
        {

        }
        public TributacaoIbsCbsPadrao()
            : base(default(string), default(string), "Tributação IBS/CBS para produtos cadastrados pela importação do XML da NF-e")
        {
            // Entrada is assigned only when no arguments are given.
            Entrada = this;
        }
    }
}
